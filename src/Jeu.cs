using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Collections;
using System.IO;

using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX.DirectSound;
using Device = Microsoft.DirectX.Direct3D.Device;

namespace JalviLia
{
	/// <summary>
	/// Le jeu en lui-même.
	/// Contient la raquette, les balles, les bonus, les scores, etc.
	/// </summary>
	public class Jeu
	{
		// enumération des modes
		// permet de savoir où on en est dans le jeu :
		//  -> sur la page de saisie du score
		//  -> sur la page HighScores
		//  -> dans le jeu
        public enum mode { JEU, DEMO, HIGHSCORES, SAISIESCORE, PRESENTATION };

		// constantes du jeu : position des objets, taille des tableaux, etc.
        private const int _NB_IMAGES_FOND = 30;
		private const int _POSITION_RAQUETTE_X = 0;
		private const int _POSITION_RAQUETTE_Y = 530;
		private const int _POSITION_GRILLE_X = 0;
		private const int _POSITION_GRILLE_Y = 50;
		private const int _POSITION_BARRE_INVINCIBILITE_X = 0;
		private const int _POSITION_BARRE_INVINCIBILITE_Y = 580;
		private const int _TAILLE_BARRE_INVINCIBILITE_Y = 20;
		private const int _NB_MAX_BALLES = 50;
		private const int _NB_VIES_INITIAL = 2;
        // marge débordement écran en transition : variation par rapport au framerate de 75 (le framerate de l'ordi perso)
        private const float _VITESSE_TRANSITION = 4;
        private const int _TRANSITION_Y_MAX = 360;
        private const int _TRANSITION_Y_MIN = -100;
		private const int _DUREE_TRANSITION = 4;
		// framerate ordi perso
		private const int _FRAMERATE_DEFAUT = 75;
		// pourcentage d'apparition du bonus
        private const double _POURCENTAGE_APPARITION_BONUS = 0.15;
        // pourcentage d'apparition du bonus mitraillette
        private const double _POURCENTAGE_APPARITION_BONUS_MITRAILLETTE = 0.1;

        // variable permettant d'afficher les sprites
        private Device _device;
        // variable permettant de jouer les sons
        private Microsoft.DirectX.DirectSound.Device _soundDevice;
        private BufferDescription _bufferDescription;
		// objet gérant les fichiers ressources et le multilingue
		private ResourceManager _rm;
        // quand on joue un son, un secondBuffer est créé à partir du bitmapstream contenant le fichier wav chargé avec le manager de ressources
        private Microsoft.DirectX.DirectSound.Buffer _soundBuffer;
        // contient les streams des sons
        private Hashtable _tabSons;
		// image de fond du jeu
        private Texture _texture;
        // image de fond de la page des scores
        private Texture _textureTextes;

		// Largeur de la zone de jeu
		private int _width;
		// Hauteur de la zone de jeu
		private int _height;

		// la raquette
		private Raquette _raquette;
		// flag permettant de savoir si la raquette est coillée à la balle
		private bool _colle;
		// flag permettant de savoir si la raquette est inversée
		private bool _isSaoul;
		// la grille contenant les briques
		private Grille _grille;
		// Représente la barre d'invincibilité affichée en bas de l'écran en cas d'activation du bonus
		private BarreInvincibilite _barreInvincibilite;
		// la mitraillette (composée de 2 rectangles) positionnée au-dessus de la raquette
		private Mitraillette _mitraillette;

        // les balles
		private ArrayList _tabBalles;
		// flag permettant de savoir si une partie est en cours
		private bool _enPartie;
		// flag permettant de suspendre le jeu
		private bool _enPause;
		// flag si la partie est terminée
		private bool _partiePerdue;
		// flag si on passe à un level supérieur
		private bool _enTransition;
		// compte à rebours pour les transitions
		private int _lastTick;

		// générateur aléatoire
		private Random _random;

        // les bonus
		private ArrayList _tabBonus;
		// tableau des tirs de la mitraillette
		private ArrayList _tabTirsMitraillette;
		// tableau des scores de bonus
		private ArrayList _tabScoreBonus;

        // tableaux temporaires mobilisés pour lister les balles, les bonus, etc. qui doivent être retirés du jeu
		private ArrayList _tabBallesAEffacer;
        private ArrayList _tabBonusAEffacer;
        private ArrayList _tabTirsMitrailletteAEffacer;
        private ArrayList _tabScoreBonusAEffacer;

        // les scores
		// le nombre de vies restantes
		private int _nbVies;
		// le score en cours
		private int _score;
		// tableau contenant les 10 highscores
		private HighScores _highScores;

        // l'écran de saisie du nom lors d'un highscore
		private SaisieScore _saisieScore;

		// Page de présentation
		private Presentation _presentation;

		// mode en cours : de jeu, de présentation ou de scores
		private mode _modeEnCours;

		// position de la fenêtre de jeu à l'écran, depuis le coin en haut à gauche
		private int _positionFenetreX;
		private int _positionFenetreY;

		// localisation de la fenêtre dans son environnement
		private int _locationX;
		private int _locationY;
		// position (x,y) de la souris
		private int _sourisX;
		private int _sourisY;

		private float _transitionY;
		// nombre d'images par seconde imposé
		private int _framerateIni = -1;
		private int _framerate;
		// coefficient permettant de calculer les positions des objets du jeu en fonction du framerate
		// si framerate = 75 fps, coef = 1 pour que les positions soient inchangées.
		private float _coefFramerate;
        // les polices utilisées pour les textes
        private System.Drawing.Font _winFont1;
		private System.Drawing.Font _winFont2;
		private Microsoft.DirectX.Direct3D.Font _d3DFont1;
		private Microsoft.DirectX.Direct3D.Font _d3DFont2;

		// chaîne permettant de jouer la musique
		private Audio _audio;
		// flag indiquant si la musique doit être jouée
		private bool _avecMusique = true;
		// flag indiquant si les sons doivent être joués
		private bool _avecSons = true;
		// flag indiquant si on affiche les images de fond ou un fond uni.
		private bool _avecImagesDeFond = true;

		// level en cours
		private int levelEnCours = 1;
        
		public event EventHandler ErreurMusique;

		/// <summary>
		/// Builds everything that needs no Direct3D device. Textures and fonts wait for
		/// ChargerTexture, and sounds wait for InitialiserSon; both must run before the first frame
		/// is drawn or a sound is played.
		/// </summary>
		public Jeu(int posX, int posY, int locationX, int locationY, int width, int height, ResourceManager rm)
		{

			_rm = rm;

            // position de la fenêtre du jeu sur l'écran, donnée par la boîte de dialogue PopUp
			_positionFenetreX = posX;
			_positionFenetreY = posY;

			// position de la boîte de dialogue sur l'écran, donnée par la boîte de dialogue PopUp
			_locationX = locationX;
			_locationY = locationY;

			// largeur et hauteur de la fenêtre du jeu, passés en paramètres par la boîte de dialogue PopUp
			_width = width;
			_height = height;

			// on crée la raquette
			_raquette = new Raquette(width, height, _rm);
			_raquette.Positionner(_POSITION_RAQUETTE_X, _POSITION_RAQUETTE_Y);

            // on crée la balle
			_tabBalles = new ArrayList(_NB_MAX_BALLES);
			// This first ball has no texture yet; ChargerTexture loads it along with the other
			// balls already in the list.
			Balle balle = new Balle(width, height, _raquette.x, _raquette.tailleX, _raquette.y, _rm);
			_tabBalles.Add(balle);
			_colle = true; // raquette collée aux premier lancement
			_isSaoul = false; // flag indiquant si le bonus "hic" est actif pour l'instant
			_grille = new Grille(_POSITION_GRILLE_X, _POSITION_GRILLE_Y, _rm);

			_enPartie = false;
			_partiePerdue = false;
			_enPause = false;
			_enTransition = false;
			_transitionY = _TRANSITION_Y_MIN;

			_tabBonus = new ArrayList();
			
			// construction du tableau des bonus
			Bonus.ConstruireTableauBonus();
			_framerate = _FRAMERATE_DEFAUT;
			_coefFramerate = 1f;
			_random = new Random();

			_mitraillette = new Mitraillette(_raquette.x, _raquette.y, _raquette.tailleX, _rm);
			_tabTirsMitraillette = new ArrayList();
			_tabScoreBonus = new ArrayList();

			_tabBallesAEffacer = new ArrayList();
            _tabBonusAEffacer = new ArrayList();
            _tabTirsMitrailletteAEffacer = new ArrayList();
            _tabScoreBonusAEffacer = new ArrayList();
            _barreInvincibilite = new BarreInvincibilite(_POSITION_BARRE_INVINCIBILITE_X, _POSITION_BARRE_INVINCIBILITE_Y,
				_TAILLE_BARRE_INVINCIBILITE_Y, _width, rm);

			_score = 0;
			_nbVies = _NB_VIES_INITIAL;

            _winFont1 = new System.Drawing.Font(FontFamily.GenericSerif, 20);
			_winFont2 = new System.Drawing.Font(FontFamily.GenericSerif, 100);

			_highScores = new HighScores(this);

			_presentation = new Presentation(this);

			_saisieScore = new SaisieScore(this, _highScores);

			_modeEnCours = mode.PRESENTATION; // on commence par la présentation du jeu

			// on initialise le compte à rebours de la présentation
			_presentation.InitialiserCompteARebours();
		}


		/// <summary>
		/// Must run before any JouerSon call, since sounds are read back from _tabSons by name.
		/// </summary>
		public void InitialiserSon(Microsoft.DirectX.DirectSound.Device soundDevice, BufferDescription bufferDescription)
		{
			// on charge les sons
			_soundDevice = soundDevice;
			_bufferDescription = bufferDescription;
            // Each name must match a resource holding a byte array, and a name added twice makes
            // Hashtable.Add throw.
            _tabSons = new Hashtable();
            AjouterSon("Boing");
            AjouterSon("Ping");
            AjouterSon("Pong");
            AjouterSon("Hic");
            AjouterSon("Youhou");
            AjouterSon("Laser");
            AjouterSon("Ploutch");
            AjouterSon("Croque");
			AjouterSon("SabreLaser");
            AjouterSon("Tic");
            AjouterSon("Ploc");
            AjouterSon("Pouc");
			AjouterSon("Tchac");
			AjouterSon("Recharge");
            
			// Any failure opening the music file is reported through ErreurMusique instead of
			// being thrown, and _audio then stays null.
			try
			{
				// initialisation de la musique de fond
				_audio = new Audio(@"./musique.mp3");
				_audio.Ending+=new EventHandler(_audio_Ending);
			}
			catch(Exception)
			{
				// Raised only if something subscribed.
				if (ErreurMusique != null)
					ErreurMusique(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Draws the screen of the current mode; DEMO has no case, so nothing is drawn in that
		/// mode.
		/// </summary>
		public void Dessiner(Sprite s)
		{
			switch(_modeEnCours)
			{
				case mode.JEU:
			
			// The background goes first so that every later Draw2D call appears on top of it.
			if (avecImagesDeFond)
				s.Draw2D(_texture, new Point(0, 0), 0, new Point(0, 0), Color.White);

			foreach(Balle balle in _tabBalles)
				balle.Dessiner(s);

			// on dessine la raquette
			_raquette.Dessiner(s);

			// on dessine les briques
			_grille.Dessiner(s);

			// on dessine les bonus
			foreach(Bonus bonus in _tabBonus)
				bonus.Dessiner(s);

			// on dessine la mitraillette
			_mitraillette.Dessiner(s);

			// on dessine les tirs de la mitraillette
			foreach(TirMitraillette tir in _tabTirsMitraillette)
				tir.Dessiner(s);

			// on dessine la barre d'invincibilité si besoin
			_barreInvincibilite.Dessiner(s);

			// on dessine les scores des bonus
			foreach(ScoreBonus scoreBonus in _tabScoreBonus)
				scoreBonus.Dessiner(s);

			// on affiche le score, les vies, etc
			AfficherTextes(s);
			break;

					case mode.HIGHSCORES:
						_highScores.Dessiner(s);
			break;

					case mode.SAISIESCORE:
						_saisieScore.Dessiner(s);
						break;

					case mode.PRESENTATION:
						_presentation.Dessiner(s);
						break;
			}
		}

		/// <summary>
		/// Besides drawing, this advances the level banner, so the transition moves only while this
		/// method runs, which is once per JEU frame.
		/// </summary>
		public void AfficherTextes(Sprite s)
		{

			// The overlay texture has the size of the game area, so it covers the whole screen
			// under the text.
			s.Draw2D(_textureTextes, new Point(0, 0), 0, new Point(0, 0), Color.White);
			// on affiche le score en cours
			_d3DFont1.DrawText(s, "SCORE : " + _score, new Rectangle(0, 0, _width, 50), DrawTextFormat.WordBreak | DrawTextFormat.Top | DrawTextFormat.Left, Color.White);
			// on affiche les vies restantes
			_d3DFont1.DrawText(s, "VIES : " + _nbVies, new Rectangle(0, 0, _width, 50), DrawTextFormat.WordBreak | DrawTextFormat.Top | DrawTextFormat.Right, Color.White);
			// on affiche le level en cours
			if (!_enTransition)
				_d3DFont1.DrawText(s, "LEVEL : " + _grille.RenvoyerNumeroLevel(), new Rectangle(0, 0, _width, 50), DrawTextFormat.WordBreak | DrawTextFormat.Top | DrawTextFormat.Center, Color.White);

			// Centre messages appear only between balls or games; during play only the pause
			// message can show.
			if (!_enPartie)
			{
				if (_partiePerdue) // si la partie est terminée, on invite le joueur à relancer le jeu
				{
					// Placed two thirds down the area: with a height of 600 the message starts at
					// y = 400.
					_d3DFont1.DrawText(s, "PARTIE TERMINEE", new Rectangle(0, 0 + (2 * _height / 3),
						_width, 50), DrawTextFormat.WordBreak | DrawTextFormat.Center, Color.White);
				}
				else if (_enTransition) // gestion des levels suivants
				{
                    // The large level number slides down from _TRANSITION_Y_MIN toward
                    // _TRANSITION_Y_MAX.
                    _d3DFont2.DrawText(s, "LEVEL " + _grille.RenvoyerNumeroLevel(), new Rectangle(0, (int)_transitionY,
                        _width, 200), DrawTextFormat.WordBreak | DrawTextFormat.Center, Color.White);
                    // Each frame adds 4 × _coefFramerate, so the slide from -100 to 360 takes 115
                    // frames at 75 fps, about 1.5 s, and about the same time at other rates.
                    if ((int)_transitionY < _TRANSITION_Y_MAX) {
						_transitionY += _VITESSE_TRANSITION * _coefFramerate;
                    }
                    else {
						// Clamped so that a step overshooting the limit does not leave the banner
						// lower than the limit.
						_transitionY = _TRANSITION_Y_MAX;
						// The delay counts from PasserEnTransition, so the 4 seconds include the
						// slide; the banner then rests until they run out.
						if (TesterDelaiDepasse(_DUREE_TRANSITION))
						{
							// Resetting to the top lets the next transition start from the same
							// place, and clicks are accepted again from here.
							_enTransition = false;
							_transitionY = _TRANSITION_Y_MIN;
						}
					}
                }
                else
					// on attend un clic de souris pour commencer.
					_d3DFont1.DrawText(s, "CLIC POUR COMMENCER", new Rectangle(0, 0 + (2 * _height / 3),
						_width, 50), DrawTextFormat.WordBreak | DrawTextFormat.Center, Color.White);
			}

			else if (_enPause)
				_d3DFont1.DrawText(s, "PAUSE\n\n'P' POUR REPRENDRE LA PARTIE", new Rectangle(0, 0 + (2 * _height / 3),
					_width, 100), DrawTextFormat.WordBreak | DrawTextFormat.Center, Color.White);
		}

		/// <summary>
		/// Calcule les positions des balles, des briques, des raquettes, etc.
		//  Appelée à chaque frame.
		/// </summary>
		/// <param name="device"></param>
		/// <param name="framerate"></param>
		public void CalculerPositions(Device device, int framerate)
		{
			

			// While paused nothing moves and the coefficient keeps its last value. Balls are moved
			// first: losing the last ball or clearing the grid empties the bonus and shot lists
			// before they are moved.
			if (!_enPause)
			{
				// A positive _framerateIni forces the rate. A measured rate below 10, including 0,
				// falls back to 75, so the coefficient never divides by zero and stays at most
				// 7.5.
				if(_framerateIni > 0)
					_framerate = _framerateIni;
				else if (framerate < 10)
					_framerate = _FRAMERATE_DEFAUT;
				else
					_framerate = framerate;

				// Speeds are tuned for 75 fps: at 150 fps the coefficient is 0.5 and at 50 fps it
				// is 1.5, so the distance per second stays the same.
				_coefFramerate = (float) _FRAMERATE_DEFAUT / (float) _framerate;

				// calcul des positions des balles
				CalculerPositionsBalles();

				// calcul des positions des tirs de la mitraillette
				CalculerPositionsTirsMitraillette();
				// calcul des positions des bonus
				CalculerPositionsBonus();

				// calcul des positions des scores des bonus
				CalculerPositionsScoreBonus();
			}
		}

		/// <summary>
		/// Calcul la position des balles et test les collisions avec la raquette et les briques
		/// </summary>
		public void CalculerPositionsBalles()
		{
			// Balls that leave are only collected here, because removing from an ArrayList inside
			// its own foreach makes the enumerator throw.
			foreach(Balle balle in _tabBalles)
			{	// on teste si la balle peut encore sortir de l'écran
				balle.TesterCollisionPossible(_raquette.y, _raquette.tailleY);
				// on calcule la position de chaque balle
				balle.CalculerPosition(_coefFramerate, _barreInvincibilite);

				if (!balle.TesterLimites(_height))
					_tabBallesAEffacer.Add(balle);
				else
				{
					// Si ce n'est pas le cas, il faut tester les collisions avec la raquette
					if (balle.TesterCollisionRaquette(_raquette.x, _raquette.y, _raquette.tailleX, _raquette.tailleY,_colle))
					{
						// gestion sonore
						if (balle.estCollee)
							JouerSon("Ploutch");
						else
							JouerSon("Ping");
					}
					
					// on teste les collisions avec les briques
					if (balle.TesterCollisionBrique(_grille))
					{
						// gestion sonore
						JouerSon("Pong");
						
						// One ball can break several bricks in a frame; each one scores and gets
						// its own bonus draw.
						foreach(Brique brique in balle.tabBriquesTouchees)
						{
							_score += brique.RenvoyerScore();
					
							// on décide aléatoirement si un bonus peut être généré
							if (brique.PeutDonnerBonus() && TesterBonus(false))
							{
								// A second random draw goes to the Bonus constructor, apart from
								// the one that decided the drop.
								Bonus bonus = new Bonus(brique.x, brique.y, _random.NextDouble(), _rm);
								// The texture is loaded here because the bonus appears mid-game,
								// after ChargerTexture has already run.
								bonus.ChargerTexture(_device);
								_tabBonus.Add(bonus);
							}
						}
						// test : est-ce qu'il faut que la vitesse soit augmentée?
						balle.TesterAugmentationVitesse();
					}
				}
			}

			// on efface si besoin les balles sorties de l'écran
			foreach(Balle balle in _tabBallesAEffacer)
				_tabBalles.Remove(balle);
			
			// si la balle sort de l'écran, on perd une vie
			// s'il n'y a plus de balles dans la tableau, on examine s'il reste des vies
			if (_tabBalles.Count == 0)
			{
				// s'il n'y a plus de vies, on termine le jeu
				if (_nbVies > 0)
				{
					// With two initial lives the player gets three balls, since a life is used
					// only while _nbVies is above 0.
					_nbVies--;

					// on ré-initialise le jeu
					SuspendrePartie();

					// on redonne une nouvelle vie
					NouvelleVie();
					// Returning skips the empty-grid test for this frame.
					return;
				}
				else
				{
					// on ré-initialise le jeu
					SuspendrePartie();
					// With no lives left the game stays suspended with _partiePerdue set, until a
					// click leads to the score screens.
					PartiePerdue();
					return;
				}
			}

			
			// on teste si la grille est vide : dans ce cas, on passe au niveau suivant
			if (_grille.RenvoyerNombreBriques() == 0)
			{
				// on ré-initialise le jeu
				SuspendrePartie();
				// on indique au jeu que la prochaine fois que le jeu sera démarré, on se trouve en mode transition
				PasserEnTransition();
				
				 // SuspendrePartie emptied the ball list, so LevelSuivant adds the single fresh
				 // ball stuck to the paddle.
				 LevelSuivant();
			}
		}


		/// <summary>
		/// Calcul des positions des bonus descendants et test des collisions avec la raquette.
		/// </summary>
		public void CalculerPositionsBonus()
		{
			// Same deferred removal as for balls: caught and lost bonuses go to _tabBonusAEffacer
			// first.
			foreach(Bonus bonus in _tabBonus)
			{
				bonus.CalculerPosition(_coefFramerate);

				// on teste si le bonus peut encore sortir de l'écran
				if (!bonus.TesterLimites(_height))
					_tabBonusAEffacer.Add(bonus);
				else		
				{
					// on est en bas de l'écran, on teste s'il y a collision avec la raquette
					if (bonus.TesterCollisionRaquette(_raquette.x, _raquette.y, _raquette.tailleX, _raquette.tailleY))
					{
						// AppliquerBonus may change the balls, the paddle or the lives, but never
						// the bonus list being walked here.
						AppliquerBonus(bonus.typeBonus, _device);
						_score += bonus.score;
						
						// on est en collision avec la raquette
						// on affiche le score généré si besoin
						if (bonus.afficherScore)
						{
							// The score label starts on the paddle's fixed row, not at the bonus's
							// own y.
							ScoreBonus scoreBonus = new ScoreBonus(this, bonus.score, bonus.x, _POSITION_RAQUETTE_Y);
							scoreBonus.ChargerTexture(_device);
							_tabScoreBonus.Add(scoreBonus);
						}
						
						_tabBonusAEffacer.Add(bonus);
					}
				}
			}

			foreach(Bonus bonus in _tabBonusAEffacer)
				_tabBonus.Remove(bonus);
		}

		/// <summary>
		/// Calcul des positions des scores générés ets est-ce qu'ils n'ont pas duré assez longtemps?
		/// </summary>
		public void CalculerPositionsScoreBonus()
		{
			// Labels move and expire here; expired ones are removed after the loop.
			foreach(ScoreBonus scoreBonus in _tabScoreBonus)
			{
				// on le déplace
				scoreBonus.CalculerPosition(_coefFramerate);
				// on teste s'il est affiché depuis trop longtemps
				if (scoreBonus.TesterDelaiDepasse())
					_tabScoreBonusAEffacer.Add(scoreBonus);
			}

			// s'il y a des scores à effacer, on le fait ici
			foreach(ScoreBonus scoreBonus in _tabScoreBonusAEffacer)
				_tabScoreBonus.Remove(scoreBonus);
		}

		/// <summary>
		/// Calcule les positions des tirs de la mitraillette et vérifie s'il y a une collison avec une brique.
		/// </summary>
		public void CalculerPositionsTirsMitraillette()
		{
			// A shot that hits something is removed after that frame, even if it touched several
			// bricks at once.
			foreach(TirMitraillette tir in _tabTirsMitraillette)
			{
				tir.CalculerPosition(_coefFramerate);
				
				// on teste si le tir sort de l'écran
				if (!tir.TesterLimites())
					_tabTirsMitrailletteAEffacer.Add(tir);
				else // s'il est pas sorti de l'écran, on vérifie la collision avec les briques.
				{
					if (tir.TesterCollisionBrique(_grille))
					{
						foreach(Brique brique in tir.tabBriquesTouchees)
						{
							_score += brique.RenvoyerScore();
					
							// on décide aléatoirement si un bonus peut être généré
							if (brique.PeutDonnerBonus() && TesterBonus(true))
							{
								// Bricks broken by shots drop bonuses at a 10% chance, against 15%
								// for bricks broken by balls.
								Bonus bonus = new Bonus(brique.x, brique.y, _random.NextDouble(), _rm);
								bonus.ChargerTexture(_device);
								_tabBonus.Add(bonus);
							}
						}

						_tabTirsMitrailletteAEffacer.Add(tir);
					}
				}
			}

			foreach(TirMitraillette tir in _tabTirsMitrailletteAEffacer)
				_tabTirsMitraillette.Remove(tir);

		}

		/// <summary>
		/// Méthode appelée lorsqu'on perd une balle.
		/// </summary>
		public void SuspendrePartie()
		{
            // on efface les bonus
			_tabBonus.Clear();

			// on efface les balles
			_tabBalles.Clear();
			// Shots in flight and an active gun are lost along with the ball.
			_tabTirsMitraillette.Clear();
			_mitraillette.isActive = false;
			// _colle is left false: NouvelleVie or LevelSuivant sets it back with a new stuck
			// ball, while a lost game keeps it false.
			_colle = false;

			// on arrête le jeu
			// on remet tout à plat
			_enPartie = false;
			// Mirrored control and the invincibility bar end with the ball, so the next ball
			// starts with normal settings.
			_isSaoul = false;
			_barreInvincibilite.isActive = false;
		}

		/// <summary>
		/// Permet d'initialiser les variables du Jeu pour une nouvelle vie.
		/// </summary>
		public void NouvelleVie()
		{
			// on initialise une nouvelle balle
			Balle balle = new Balle(_width, _height, _raquette.x, _raquette.tailleX, _raquette.y, _rm);
			// The texture is loaded at once, since the device already exists when a life is lost.
			balle.ChargerTexture(_device);
			_tabBalles.Add(balle);

			// on remet la raquette à sa taille initiale
			_raquette.TailleInitiale(_device);
			// With _colle true, the next click starts play and launches the ball.
			_colle = true;
		}

		/// <summary>
		/// Méthode appelée lorsque la partie est perdue
		/// </summary>
		public void PartiePerdue()
		{
			_partiePerdue = true;
			// The music stays stopped until RelancerJeu or the next starting click plays it again.
			ArreterMusique();
			
		}

		/// <summary>
		/// Méthode appelée lorsqu'on recommence un jeu après avoir perdu
		/// </summary>
		public void RelancerJeu()
		{
			// Called after a lost game, when SuspendrePartie has already emptied the balls,
			// bonuses and shots.
			_raquette.TailleInitiale(_device);
			_score = 0;
			_nbVies = _NB_VIES_INITIAL;
			_colle = true;
			ChangerFondEcran();
			// Reloads levelEnCours, so a new game starts on the last level reached rather than on
			// level 1.
			_grille.ChargerLevel(levelEnCours, _device);
			Balle balle = new Balle(_width, _height, _raquette.x, _raquette.tailleX, _raquette.y, _rm);
			balle.ChargerTexture(_device);
			_tabBalles.Add(balle);
			LancerMusique();
		}

		public void LevelSuivant()
		{
			// Runs while the game is suspended, right after PasserEnTransition.
			_raquette.TailleInitiale(_device);
			_colle = true;
			_grille.LevelSuivant(_device);
			levelEnCours++;
			// levelEnCours is counted here apart from _grille, and it wraps back to 1 once it
			// passes 20.
			if (levelEnCours > 20)
				levelEnCours = 1;
			ChangerFondEcran();
			Balle balle = new Balle(_width, _height, _raquette.x, _raquette.tailleX, _raquette.y, _rm);
			balle.ChargerTexture(_device);
			_tabBalles.Add(balle);
		}

		/// <summary>
		/// Mise en pause du jeu
		/// Permet de savoir si on est en pause ou pas
		/// </summary>
		public void TouchePause()
		{
			// Pause toggles only during play; between balls or after a lost game the key does
			// nothing.
			if (_enPartie)
			{
				if (_enPause)
					_enPause = false;
				else
					_enPause = true;
			}
		}

		/// <summary>
		/// Méthode permettant de savoir si le jeu est en pause
		/// </summary>
		/// <returns></returns>
		public bool EnPause()
		{
			if (_enPartie && _enPause)
				return true;

			return false;
		}

		/// <summary>
		/// Méthode pour charger les images nécessaires au jeu : balles, raquette, grille, fond d'écran, etc.
		/// </summary>
		/// <param name="device"></param>
		public void ChargerTexture(Device device)
		{
			// _device is stored first, because ChangerFondEcran and every ChargerTexture call
			// below read it.
			_device = device;
			// Direct3D fonts need the device, so they are built here from the serif fonts made in
			// the constructor.
			_d3DFont1 = new Microsoft.DirectX.Direct3D.Font(_device, _winFont1);
			_d3DFont2 = new Microsoft.DirectX.Direct3D.Font(_device, _winFont2);

            ChangerFondEcran();

			// texture pour les textes
			_textureTextes = new Texture(device, _width, _height, 0, 0, Format.A8R8G8B8, Pool.Managed);
			
			// boules
			foreach(Balle balle in _tabBalles)
				balle.ChargerTexture(_device);

			_raquette.ChargerTexture(_device);

			// grille
			_grille.ChargerTexture(_device);
			
			// mitraillette
			_mitraillette.ChargerTexture(_device);
			
			// bonus
			foreach (Bonus bonus in _tabBonus)
				bonus.ChargerTexture(_device);

			// tirs de la mitraillette
			foreach(TirMitraillette tir in _tabTirsMitraillette)
				tir.ChargerTexture(_device);

			// la barre d'invincibilité
			_barreInvincibilite.ChargerTexture(_device);

			// le tableau des highscores
			_highScores.ChargerTexture(_device);

			// l'écran de saisie des highscores
			_saisieScore.ChargerTexture(_device);

			// l'écran de démo
			_presentation.ChargerTexture(_device);
		}

        /// <summary>
        /// Charge une image au hasard
        /// </summary>
        public void ChangerFondEcran()
        {
            // on choisit une image de fond au hasard
            int numImage = (int)((RenvoyerAleatoire() * _NB_IMAGES_FOND) + 1);
            // NextDouble is below 1, so numImage runs from 1 to 30: a draw of 0.5 gives (int)(15
            // + 1) = 16.
            string nomImage = "Image" + numImage;
           
            // on convertit l'image en flux
            MemoryStream memStream = new MemoryStream();
            ((Bitmap)_rm.GetObject(nomImage)).Save(memStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            // The Bitmap resource is re-encoded as JPEG so that TextureLoader can read it as an
            // image file, and it is rewound so the read starts at the beginning.
            memStream.Position = 0;

            // création de la texture : fond du jeu et d'écran d'accueil
            if (_texture != null) _texture.Dispose();
            _texture = TextureLoader.FromStream(_device, memStream, 800, 600, 1, 0, Format.A8R8G8B8, Pool.Managed,
                Filter.Point, Filter.Point, unchecked((int)0xFF000000));
        }

		/// <summary>
		/// On joue le son à l'aide d'un buffer qu'on a préalablement créér
		/// On doit récupérer le son dansu n bitmapstream contenant le fichier wav.
		/// Le bitmapstream a été obtenu par l'utilisateur du resourcemanager.
		/// </summary>
		/// <param name="nom"></param>
		public void JouerSon(string nom)
		{
			// Every call builds a new SecondaryBuffer from the cached wav bytes; _soundBuffer
			// keeps only the latest one.
			if (_avecSons)
			{
				// An unknown name gives null from the Hashtable, and the next line then throws.
				MemoryStream memStream = RecupererSon(nom);
				// The same stream is reused on every play, so it is rewound each time.
				memStream.Position = 0;
				_soundBuffer = new Microsoft.DirectX.DirectSound.SecondaryBuffer(memStream, _bufferDescription, _soundDevice);
                _soundBuffer.Play(0, BufferPlayFlags.Default);
			}
		}

		/// <summary>
		/// Charge un son à partir du ResourceManager puis l'ajoute
		/// dans le Hashtable.
		/// On récupérera ensuite le son à partir du nom du son.
		/// Le nom du son passé en paramètre devra être identique au nom dans le 
		/// ResourceManager.
		/// </summary>
		/// <param name="nom"></param>
		public void AjouterSon(string nom)
		{
			// on crée un tableau de sons, la clé est le nom du son
			// la valeur le bitmapstream contenant le son à copier
			// cela va alléger le programme : on évitera beaucoup de tests
			MemoryStream memStream = new MemoryStream((byte[])_rm.GetObject(nom));
			// A missing resource makes the MemoryStream constructor throw on null.
			_tabSons.Add(nom, memStream);
		}

		/// <summary>
		/// Renvoie le flux audio correspondant au nom passé en paramètre.
		/// </summary>
		/// <param name="nom"></param>
		/// <returns></returns>
		public MemoryStream RecupererSon(string nom)
		{
			// Returns null for a name that was never added.
			return (MemoryStream)_tabSons[nom];
		}

		/// <summary>
		/// On arrête la musique.
		/// </summary>
		public void ArreterMusique()
		{
			// on stoppe la musique
			if (_avecMusique)
				_audio.Stop();
		}

        /// <summary>
        /// On joue la musique
        /// </summary>
        public void LancerMusique()
        {
            // on joue la musique
            if (_avecMusique)
                _audio.Play();
        }

		/// <summary>
		/// Si une partie est en cours, on relance la musique.
		/// </summary>
		public void RelancerMusique()
		{
			// Unlike LancerMusique, this plays only during a game, so it does nothing on menus or
			// between balls.
			if (_avecMusique && _enPartie)
				_audio.Play();
			
		}


		/// <summary>
		/// Méthode appelée lorsqu'on clique pour lancer les balles collées à la raquette.
		/// </summary>
		public void LancerToutesLesBalles()
		{
			// Only stuck balls are launched; moving balls keep their speed.
			foreach(Balle balle in _tabBalles)
			{
				if (balle.estCollee)
				{
					balle.estCollee = false;
					balle.Lancer(_raquette.x, _raquette.tailleX);
				}
			}
		}

		/// <summary>
		/// Applique un bonus au jeu.
		/// On passe en paramètres le type du bonus (eg : augmenter la taille de la raquette), 
		/// ainsi que le device dont on va avoir besoin
		/// </summary>
		/// <param name="typeBonus"></param>
		/// <param name="device"></param>
		public void AppliquerBonus(Bonus.type typeBonus, Device device)
		{
            // si on est saoul, on n'est plus saoul
			// sauf s'il y a un bonus de style Hic
			if (_isSaoul && typeBonus != Bonus.type.BONUS_HIC)
			{
				// Any bonus other than Hic ends mirrored control. The cursor is moved over the
				// paddle's centre so that unmirrored input starts from where the paddle already
				// is. The screen position adds the window position, the dialog location and the
				// in-area coordinate, and y keeps the last mouse row.
				_device.SetCursorPosition(_positionFenetreX + _locationX + _raquette.x + _raquette.tailleX / 2,
					_positionFenetreY + _locationY + _sourisY, true);

				_isSaoul = false;
			}

			switch(typeBonus)
			{
				case Bonus.type.BONUS_TAILLE_RAQUETTE_AUGMENTE:
					JouerSon("Ploc");
					// on n'est plus collé
					if (_colle)
					{
						// Stuck balls are launched first, and the size bonuses also switch the gun
						// off.
						_colle = false;
						LancerToutesLesBalles();
					}
					_raquette.Agrandir(device);
					_mitraillette.isActive = false;
					break;

				case Bonus.type.BONUS_TAILLE_RAQUETTE_DIMINUE:
					JouerSon("Ploc");
					if (_colle)
					{
						_colle = false;
						LancerToutesLesBalles();
					}

					_raquette.Diminuer(device);
					_mitraillette.isActive = false;
					break;

				case Bonus.type.BONUS_VITESSE_BALLE_AUGMENTE:
					JouerSon("Ploc");

                    // Applies to every ball in play, stuck or not.
                    foreach(Balle balle in _tabBalles)
						balle.AugmenterVitesse(true);
					break;

				case Bonus.type.BONUS_VITESSE_BALLE_DIMINUE:
					JouerSon("Ploc");
					foreach(Balle balle in _tabBalles)
						balle.DiminuerVitesse();
					break;

				// Colle launches nothing. It passes _colle to the paddle collision test and
				// switches the gun off.
				case Bonus.type.BONUS_COLLE:
					JouerSon("Ploc");
					_colle = true;
					_mitraillette.isActive = false;
					break;

				case Bonus.type.BONUS_TROIS_BALLES:
					JouerSon("Ploc");
					// on n'est plus collé
					if (_colle)
					{
						_colle = false;
						LancerToutesLesBalles();
					}
					
					// on copie le tableau (il sera allongé) pour le balayer
					// note : il faut d'abord créer une nouvelle variable de type IEnumerator
					IEnumerator tabCopie = ((ArrayList)_tabBalles.Clone()).GetEnumerator();

					// on balayage le tableau
					while(tabCopie.MoveNext())
					{
						// Each original ball adds two balls, one with vx negated and one with vy
						// negated, so 1 ball gives 3 and 3 give 9. The count is checked before
						// each pair is added.
						if (_tabBalles.Count > _NB_MAX_BALLES)
							break;

						Balle ballePrise= (Balle) tabCopie.Current;
						
						// on échange les vitesses verticale et horizontale
						Balle nouvelleBalle1 = new Balle(_width, _height, ballePrise.x,  ballePrise.y, -ballePrise.vx, ballePrise.vy, _rm);
						nouvelleBalle1.ChargerTexture(device);
						Balle nouvelleBalle2 = new Balle(_width, _height, ballePrise.x, ballePrise.y, ballePrise.vx, -ballePrise.vy, _rm);
						nouvelleBalle2.ChargerTexture(device);

						// on ajoute les 2 nouvelles balles au tableau original, pas à celui qu'on balaye.
						_tabBalles.Add(nouvelleBalle1);
						_tabBalles.Add(nouvelleBalle2);
					}
					break;

					case Bonus.type.BONUS_TAILLE_BALLE_AUGMENTE:
						JouerSon("Ploc");
						// on n'est plus collé
						if (_colle)
					{
						_colle = false;
						LancerToutesLesBalles();
					}
					foreach(Balle balle in _tabBalles)
						balle.AugmenterTaille(device);
					break;

				case Bonus.type.BONUS_TAILLE_BALLE_DIMINUE:
					JouerSon("Ploc");
					if (_colle)
					{
						_colle = false;
						LancerToutesLesBalles();
					}
					foreach(Balle balle in _tabBalles)
						balle.DiminuerTaille(device);
					break;

				case Bonus.type.BONUS_MITRAILLETTE:
					JouerSon("Recharge");
					// on n'est plus collé
					if (_colle)
					{
						_colle = false;
						LancerToutesLesBalles();
					}
					// From now on, a click while no ball is stuck fires two shots.
					_mitraillette.isActive = true;
					break;

				case Bonus.type.BONUS_VIE_SUPPLEMENTAIRE:
					JouerSon("Youhou");
					// Lives have no upper limit.
					_nbVies++;
					break;

				case Bonus.type.BONUS_BALLE_INVINCIBLE:
					JouerSon("Ploc");
					foreach(Balle balle in _tabBalles)
					{
						balle.estInvincible = true;
						balle.ChargerTexture(device);
					}
					break;

				case Bonus.type.BONUS_HIC:
					JouerSon("Hic");
					// A second Hic while mirrored only plays the sound. The cursor is moved once,
					// to the mirror image of the paddle centre, so the paddle does not jump when
					// input flips.
					if (!_isSaoul)
					{
						_isSaoul = true;
						_device.SetCursorPosition(_positionFenetreX + _locationX + _width - _raquette.x - _raquette.tailleX / 2,
							_positionFenetreY + _locationY + _sourisY, true);
					}
					break;

                // bonus de barre d'invincibilité bas de l'écran
				case Bonus.type.BONUS_BARRE_INVINCIBILITE:
					JouerSon("Ploc");
					_barreInvincibilite.ActiverBarre();
					_barreInvincibilite.ChargerTexture(_device);
					break;

				// Any other bonus type only plays a sound, besides the score added by the caller.
				default:
					JouerSon("Croque");
					break;
			}
		}

		/// <summary>
		/// On vérifie si un bonus doit être appelé au hasard
		/// </summary>
		/// <param name="mitraillette"></param>
		/// <returns></returns>
		public bool TesterBonus(bool mitraillette)
		{
			// A draw below 0.1 for shots or 0.15 for balls grants a bonus, which is a 10% or 15%
			// chance.
			if (mitraillette)
				return (RenvoyerAleatoire() < _POURCENTAGE_APPARITION_BONUS_MITRAILLETTE);
			else
				return (RenvoyerAleatoire() < _POURCENTAGE_APPARITION_BONUS);
		}

		/// <summary>
		/// Permet de changer le mode (de présentation, d'affichage des scores ou de jeu.
		/// </summary>
		/// <param name="nouveauMode"></param>
		public void ChangerMode(mode nouveauMode)
		{
			// Only switches what is drawn and where input goes; no game state is reset here.
			_modeEnCours = nouveauMode;
		}

		/// <summary>
		/// Renvoie un nombre entre 0 et 1 : aléatoire.
		/// </summary>
		/// <returns></returns>
		public double RenvoyerAleatoire()
		{
			// NextDouble returns a value in [0, 1).
			return _random.NextDouble();
		}

		/// <summary>
		/// Permet de changer la position de la fenêtre à l'écran.
		/// </summary>
		/// <param name="posX"></param>
		/// <param name="posY"></param>
		public void ChangerPosition(int posX, int posY)
		{
			// Used with _locationX and _locationY to turn area coordinates into screen coordinates
			// for SetCursorPosition.
			_positionFenetreX = posX;
			_positionFenetreY = posY;
		}

		/// <summary>
		/// Permet de changer la localisation de la fenêtre par rapport à son parent.
		/// </summary>
		/// <param name="locationX"></param>
		/// <param name="locationY"></param>
		public void ChangerLocalisation(int locationX, int locationY)
		{
			_locationX = locationX;
			_locationY = locationY;
		}

		/// <summary>
		/// Méthode appelée lorsque la souris bouge : on agit en fonction du mode en cours (JEU, HIGHSCORES OU SAISIESCORES)
		/// </summary>
		/// <param name="posX"></param>
		/// <param name="posY"></param>
		public void SourisBouge(int posX, int posY)
		{
			// Only JEU and SAISIESCORE react to mouse moves; the other modes ignore them.
			switch(_modeEnCours)
			{
				case mode.JEU:
			// While paused the paddle and the stored mouse position are frozen. Mirrored control
			// places the paddle from _width - posX: with a width of 800, the mouse at 100 gives
			// 700.
			if (!_enPause)
			{
				// on récupère les variables nécessaires
				_sourisX = posX;
				_sourisY = posY;

				// on positionne la raquette en fonction de la souris
				if (_isSaoul)
					_raquette.Deplacer(_width - posX);
				else
					_raquette.Deplacer(posX);

				// on positionne la mitraillette
				_mitraillette.Deplacer(_raquette.x, _raquette.tailleX);
				
				// on positionne les balles
				if (_colle)
				{
					// si la balle est collée, il faut la déplacer en fonction de la raquette
					foreach(Balle balle in _tabBalles)
					{
						// si la balle est pas collée on ne fait rien!
						if (balle.estCollee)
						{
							// Stuck balls follow the paddle; moving balls are left alone.
							balle.PositionCollee(_raquette.x, _raquette.y);
						}
					}
				}
			}
			break;

					case mode.SAISIESCORE:
			// on récupère les variables
			_sourisX = posX;
			_sourisY = posY;
			_saisieScore.SourisBouge(_sourisX, _sourisY);
			break;
			}
		}

		
		/// <summary>
		/// Routes a click by mode: start or launch, fire, leave a lost game, or move between
		/// screens.
		/// </summary>
		public void SourisClick()
		{
			switch(_modeEnCours)
			{
				// Clicks are ignored while paused or while the level banner is showing.
				case mode.JEU:
			
			// si le jeu n'est pas suspendu
			if (!_enPause && !_enTransition)
			{
				// si la raquette est collée, on lance les balles collées
				if (_colle)
				{
					// on signal le départ
					if (!_enPartie)
					{
						// The first click for a ball starts play and the music.
						_enPartie = true;
						_colle = false;
						LancerMusique();
					}

					// During play _colle stays true, so balls launched here stick again on their
					// next paddle hit.
					LancerToutesLesBalles();
				}
				else
				{
					// si le bonus mitraillette est actif
					// on ajoute 2 tirs de mitraillettes à partir des abscisses de la mitraillette
					// et de la tâlle de la raquette
					if (_mitraillette.isActive)
					{
						// Each click fires two shots, one from each gun rectangle.
						TirMitraillette tir1 = new TirMitraillette(_mitraillette.x1, _mitraillette.y1, _mitraillette.tailleX, _rm);
						TirMitraillette tir2 = new TirMitraillette(_mitraillette.x2, _mitraillette.y2, _mitraillette.tailleX, _rm);
						tir1.ChargerTexture(_device);
						tir2.ChargerTexture(_device);
						_tabTirsMitraillette.Add(tir1);
						_tabTirsMitraillette.Add(tir2);

						JouerSon("Laser");
					}
				}

				// cas particulier :
				// si la partie est perdue, un clic fait passer à la suite
				// on commence par vérifier si le score est assez haut pour saisir son nom
				if (_partiePerdue)
				{
					// After a lost game _colle is false and no ball exists, so a click reaches
					// only this check.
					if (_highScores.TesterScore(_score))
					{
						_saisieScore.AffecterScore(_score);
						ChangerMode(mode.SAISIESCORE);
						// The score is cleared once it has been handed to the name-entry screen.
						_score = 0;
					}
					else
						ChangerMode(mode.HIGHSCORES);

				}
			}
			break;

					case mode.HIGHSCORES:
			// on commence par vérifier si la partie est perdue
			// on relance et on rebascule en mode de jeu
			if (_partiePerdue)
			{
				// Only a lost game is restarted; otherwise the current game is resumed as it was.
				_partiePerdue = false;
				RelancerJeu();
			}

			ChangerMode(mode.JEU);
						// Every return to play shows the level banner first, and it blocks clicks
						// until it ends.
						PasserEnTransition();
			break;

					case mode.SAISIESCORE:
			// on transmet le clic à l'écran de saisie du nom
			_saisieScore.SourisClick(_sourisX, _sourisY);
			break;

					case mode.PRESENTATION:
			ChangerMode(mode.HIGHSCORES);
			break;
		}
		}

		/// <summary>
		/// On passe sur l'affichage du compte à rebours.
		/// </summary>
		public void PasserEnTransition()
		{
			// on passe sur l'affichage du niveau en cours
			_enTransition = true;

			// on met le compte à rebours en route
			InitialiserCompteARebours();
		}

		/// <summary>
		/// Actions à effectuer qd une touche est pressée.
		/// Appelé à partir de l'événement KeyDown.
		/// </summary>
		/// <param name="e"></param>
		public void ToucheEnfoncee(KeyEventArgs e)
		{
			// Only JEU and SAISIESCORE handle keys.
			switch(_modeEnCours)
			{
				case mode.JEU:
			// on vérifie si la pause a été mise
			if (e.KeyCode == Keys.P) // p ou P
				TouchePause();
			break;

					case mode.SAISIESCORE:
						_saisieScore.ToucheEnfoncee(e);
						break;
			}
		}

		/// <summary>
		/// Appelé lorsqu'on a écouté toute la musique.
		/// On la relance si la partie n'est pas perdue.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void _audio_Ending(object sender, EventArgs e)
		{
			// Loops the track by stopping it and playing it again, except after a lost game.
			if (!_partiePerdue)
			{
				ArreterMusique();
				LancerMusique();
			}
		}

		/// <summary>
		/// Initialise le compte à rebours.
		/// </summary>
		public void InitialiserCompteARebours()
		{
			// TickCount is in milliseconds since the system started.
			_lastTick = System.Environment.TickCount;
		}

		/// <summary>
		/// Test si le délai choisi est dépassé.
		/// </summary>
		/// <param name="duree"></param>
		/// <returns></returns>
		public bool TesterDelaiDepasse(int duree)
		{
			// duree is in seconds: a value of 4 means 4000 ms since InitialiserCompteARebours.
			if (System.Environment.TickCount - _lastTick >= duree * 1000)
				return true;
			
			else return false;
		}

		/// <summary>
		/// Accesseur à la largeur du device (le client).
		/// </summary>
		public int width
		{
			get{return _width;}
			// Objects built in the constructor keep the size they were given.
			set{_width = value;}
		}

		/// <summary>
		/// Accesseur à la hauteur du device (le client)
		/// </summary>
		public int height
		{
			get{return _height;}
			set{_height = value;}
		}

		/// <summary>
		/// Accesseur pour savoir si on joue la musique ou pas
		/// </summary>
		public bool avecMusique
		{
			get{return _avecMusique;}
			set{_avecMusique = value;}
		}

		/// <summary>
		/// Accesseur pour savoir si on joue les sons ou pas
		/// </summary>
		public bool avecSons
		{
			get{return _avecSons;}
			set{_avecSons = value;}
		}

		/// <summary>
		/// Accesseur pour savoir si on affiche les images de fond ou pas
		/// </summary>
		public bool avecImagesDeFond
		{
			get{return _avecImagesDeFond;}
			set{_avecImagesDeFond = value;}
		}

		/// <summary>
		/// Récupère le ressource manager pour changer le langage en cours d'utilisation
		/// </summary>
		public ResourceManager rm
		{
			get{return _rm;}
		}

		/// <summary>
		/// Récupère le mode utilisé
		/// </summary>
		public mode modeEnCours
		{
			get{return _modeEnCours;}
		}

		/// <summary>
		/// Renvoie la device en cours d'utilisation.
		/// </summary>
		public Device device
		{
			get{return _device;}
		}

		/// <summary>
		/// Renvoie le coefficient qui permet d'adapter les vitesses de déplacement en fonction du nombre de frames.
		/// </summary>
		public float coefFramerate
		{
			get{return _coefFramerate;}
		}
	}
}
