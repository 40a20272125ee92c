using System;
using System.IO;
using System.Resources;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace JalviLia
{
	/// <summary>
	/// Classe représentant la balle de JalviLia
	/// </summary>
	public class Balle
	{
		#region Constantes

		// Constantes pour la vitesse
		private const float _VITESSE_INITIALE				= 4.0f;
		/// <summary>
		/// Speeds are in pixels per frame unit and are scaled by coefFramerate in CalculerPosition.
		/// The limits are checked before scaling, so one step can go past them.
		/// </summary>
		private const float _VITESSE_MAXIMALE				= 8.0f;
		private const float _VITESSE_MINIMALE				= 2.0f;
		private const float _COEFFICIENT_AUGMENTATION_VITESSE		= 1.05f;
		private const float _COEFFICIENT_AUGMENTATION_VITESSE_BONUS	= 1.5f;
		private const float _COEFFICIENT_DIMINUTION_VITESSE		= 0.75f;

		private const int _NB_BRIQUES_AUGMENTATION_VITESSE = 5;

		// Constantes pour la taille
		private const int _TAILLE_INITIALE 	= 20;
		/// <summary>
		/// Sizes move in steps of _TAILLE_VARIATION, from 20 up to 60 or down to 10.
		/// </summary>
		private const int _TAILLE_MINIMALE 	= 10;
		private const int _TAILLE_MAXIMALE 	= 60;
		private const int _TAILLE_VARIATION 	= 10;

		// Rapport XY pour calculer l'impact de la balle sur la raquette
		private const float RAPPORT_XY_RAQUETTE_EXTREMITE = 0.95f;

		#endregion

		#region Attributs

		private MemoryStream _stream;
		private ResourceManager _rm;

		// Coordonnées de la fenêtre (bords)
		private int _fenetreX;
		private int _fenetreY;

		/// <summary>
		/// Top-left corner in window pixels. It is kept as a float so small per-frame moves add up,
		/// and it is truncated to int for drawing and for the accessors.
		/// </summary>
		private float _x;
		private float _y;

		/// <summary>
		/// Speed magnitude, sqrt(vx² + vy²). It stays 0 while the ball is stuck, until Lancer sets
		/// it.
		/// </summary>
		private float _v;
		private float _vx;
		private float _vy;
		
		private Texture _texture;
		private int _tailleX = _TAILLE_INITIALE;
		private int _tailleY = _TAILLE_INITIALE;

		/// <summary>
		/// Holds only the bricks from the latest TesterCollisionBrique call.
		/// </summary>
		private ArrayList _tabBriquesTouchees;
		/// <summary>
		/// Hits since the last automatic speed-up. TesterAugmentationVitesse resets it.
		/// </summary>
		private int _nbBriquesTouchees;

		private bool _collisionPossible;	// Pour éviter de recalculer plusieurs fois l'impact d'une balle qui reste collée sur une raquette
		private bool _estCollee;		// La balle est collée ou non
		private bool _estInvincible;		// La balle peut détruire toutes les briques en un coup
		private int _colleX;			// Position de la balle collée

		#endregion

		#region Constructeurs

		/// <summary>
		/// The ball starts stuck on top of the paddle, a quarter of the paddle width from its left
		/// edge. For a 100 px paddle, _colleX is 25. _v is left at 0 until Lancer.
		/// </summary>
		public Balle(int fenetreX, int fenetreY, int raquetteX, int tailleRaquetteX, int raquetteY, ResourceManager rm)
		{
			this._fenetreX 	= fenetreX;
			this._fenetreY	= fenetreY;
			this._rm	= rm;

			this._tabBriquesTouchees = new ArrayList();
			this._nbBriquesTouchees = 0;

			this._estCollee 	= true;
			this._estInvincible 	= false;
			this._colleX		= tailleRaquetteX / 4;
			this._x = raquetteX + this._colleX;
			this._y = raquetteY - this._tailleY;
			this._collisionPossible = true;
		}

		/// <summary>
		/// Free ball. Its speed comes from the velocity: vx 3 and vy -4 give _v 5.
		/// </summary>
		public Balle(int fenetreX, int fenetreY, int x, int y, float vx, float vy, ResourceManager rm)
		{
			this._fenetreX = fenetreX;
			this._fenetreY = fenetreY;
			this._rm = rm;
			this._x = x;
			this._y = y;
			this._vx = vx;
			this._vy = vy;
			this._v = (float)System.Math.Sqrt(this._vx * this._vx + this._vy * this._vy);

			this._tabBriquesTouchees = new ArrayList();
			this._nbBriquesTouchees = 0;

			this._estCollee = false;
			this._estInvincible = false;
			this._collisionPossible = true;
		}

		#endregion

		#region Méthodes

		/// <summary>
		/// Charge la texture de la balle
		/// </summary>
		/// <param name="device">Objet Device sur lequel créer la texture</param>
		public void ChargerTexture(Device device)
		{	
			// The texture is built at the current pixel size and skin, so this must run again
			// after a size or invincibility change.
			this._stream = new MemoryStream();
			if (this._texture != null) this._texture.Dispose();

			if (this._estInvincible){
				using (Bitmap image = (Bitmap) this._rm.GetObject("BalleInvincible2")) image.Save(_stream, ImageFormat.Bmp);

				// Save leaves the stream at its end, so rewind before loading. Opaque black is the
				// colour key and becomes transparent.
				this._stream.Position = 0;
	        		this._texture = TextureLoader.FromStream(device, this._stream, this._tailleX, this._tailleY, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, unchecked((int) 0xFF000000));
			} else {
				using (Bitmap image = (Bitmap) this._rm.GetObject("Balle2")) image.Save(this._stream, ImageFormat.Bmp);

				this._stream.Position = 0;
				this._texture = TextureLoader.FromStream(device, this._stream, this._tailleX, this._tailleY, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, unchecked((int) 0xFF000000));
	    		}
		}

		/// <summary>
		/// Dessine la balle
		/// </summary>
		/// <param name="s">Objet Sprite</param>
		public void Dessiner(Sprite s)
		{
			s.Draw2D(this._texture, new Point(0, 0), 0.0f, new Point((int)this._x, (int)this._y), Color.White);
		}

		/// <summary>
		/// Lance la balle
		/// </summary>
		/// <param name="raquetteX">Position de la raquette</param>
		/// <param name="tailleRaquetteX">Taille de la raquette</param>
		public void Lancer(int raquetteX, int tailleRaquetteX)
		{
			// The speed is reset before CalculerImpact, which needs _v to split it into vx and vy.
			this._v = _VITESSE_INITIALE;
			this._estCollee = false;
			this.CalculerImpact(raquetteX, tailleRaquetteX);
		}

		/// <summary>
		/// Teste la possibilité d'une collision avec la balle
		/// </summary>
		/// <param name="raquetteY">Position verticale de la raquette</param>
		/// <param name="tailleRaquetteY">Taille verticale de la raquette</param>
		public void TesterCollisionPossible(int raquetteY, int tailleRaquetteY)
		{
			// Paddle hits are re-armed only once the ball is fully above or below the paddle's
			// band.
			if (this._y + this._tailleY < raquetteY || this._y > raquetteY + tailleRaquetteY)
				this._collisionPossible = true;
		}

		/// <summary>
		/// Calcule la position de la balle
		/// </summary>
		public void CalculerPosition(float coefFramerate, BarreInvincibilite barreInvincibilite)
		{
			if (!this._estCollee)
			{
				this._x += this._vx * coefFramerate;
				this._y += this._vy * coefFramerate;

				// The walls are tested with else-if, so only one wall reflects per frame. In a
				// corner, the other axis is handled next frame. The bottom edge never reflects;
				// the ball leaves and TesterLimites reports it.
				if (this._x < 0)
				{
					this._x = 0;
					this._vx = -this._vx;
				}
				else if (this._x + this._tailleX > this._fenetreX)
				{
					this._x = this._fenetreX - this._tailleX;
					this._vx = -this._vx;
				}
				else if (this._y < 0)
				{
					this._y = 0;
					this._vy = -this._vy;
				}

				// While the bar is active, the ball is clamped to sit on top of the bar before vy
				// flips.
				if (barreInvincibilite.isActive && this._y + this._tailleY > this._fenetreY - barreInvincibilite.tailleY)
				{
					this._y = this._fenetreY - barreInvincibilite.tailleY - this._tailleY;
					this._vy = -this._vy;
				}
			}
		}

		/// <summary>
		/// Position de la balle collée
		/// </summary>
		/// <param name="raquetteX">Position de la raquette</param>
		/// <param name="raquetteY">Position de la raquette</param>
		public void PositionCollee(int raquetteX, int raquetteY)
		{
			// Keeps the offset that was captured when the ball stuck, so the ball follows the
			// paddle.
			this._x = raquetteX + this._colleX;
			this._y = raquetteY - this._tailleY;
		}

		/// <summary>
		/// Teste si la balle a dépassé la limite verticale
		/// </summary>
		/// <returns>true => la balle est toujours là</returns>
		public bool TesterLimites(int height)
		{
			// Returns false only after the top edge passes height, when the ball is fully off
			// screen.
			if (this._y > height)
				return false;
			return true;
		}

		/// <summary>
		/// Teste les collisions entre la raquette et la balle
		/// </summary>
		/// <param name="raquetteX">Position X de la raquette</param>
		/// <param name="raquetteY">Position Y de la raquette</param>
		/// <param name="tailleRaquetteX">Taille X de la raquette</param>
		/// <param name="tailleRaquetteY">Taille Y de la raquette</param>
		/// <returns>true si la balle touche la raquette</returns>
		public bool TesterCollisionRaquette(int raquetteX, int raquetteY, int tailleRaquetteX, int tailleRaquetteY, bool colle)
		{
			// _collisionPossible is cleared on a hit. A ball that overlaps the paddle over several
			// frames therefore bounces only once.
			if (this._collisionPossible && raquetteX + tailleRaquetteX > this._x && raquetteX < this._x + this._tailleX
				&& raquetteY + tailleRaquetteY > this._y && raquetteY < this._y + this._tailleY)
			{
				// If the ball's centre is above the paddle's centre, this is a top hit.
				if (this._y + this._tailleY/2 < raquetteY + tailleRaquetteY/2)
				{
					// The ball sticks only if it lies fully within the paddle's width. _colleX
					// records where it stuck.
					if (colle && this._x > raquetteX && this._x + this._tailleX < raquetteX + tailleRaquetteX)
					{
						this._vx = 0;
						this._vy = 0;
						this._v = 0;

						this._estCollee = true;

						this._y = raquetteY - this._tailleY;
						this._colleX = (int)(this._x - raquetteX);
					}
					else
					{
						// Flip only if moving down. CalculerImpact then replaces both components
						// with the angled launch.
						if (this._vy > 0)
							this._vy = - this._vy;

						this.CalculerImpact(raquetteX, tailleRaquetteX);
					}
				}
				else if (this._x + this._tailleX / 2 < raquetteX)
				{
					// Side hits flip vx only when the ball moves toward the paddle, so overlapping
					// frames cannot flip it back.
					if (this._vx > 0)
						this._vx = - this._vx;
				}
				else if (this._x + this._tailleX / 2 > raquetteX + tailleRaquetteX)
				{
					if (this._vx < 0)
						this._vx = - this._vx;
				}
				else if (this._vy < 0)
					this._vy = - this._vy;

				this._collisionPossible = false;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Teste les collisions entre les briques et la balle
		/// </summary>
		/// <param name="grille">Grille que l'on teste</param>
		/// <returns>true si la balle touche au moins une brique</returns>
		public bool TesterCollisionBrique(Grille grille)
		{
			bool result = false;

			bool COLLISION_HAUT = false;
			bool COLLISION_GAUCHE = false;
			bool COLLISION_DROITE = false;
			bool COLLISION_BAS = false;

			int nbCollisionHaut = 0;
			int nbCollisionGauche = 0;
			int nbCollisionDroite = 0;
			int nbCollisionBas = 0;

			// Each call starts a fresh list, so the caller sees only this frame's bricks.
			this._tabBriquesTouchees.Clear();

			foreach (Brique bri in grille.tabBriques)
			{
				// Every overlapping active brick is hit, so one call can hit several bricks.
				if (bri.x + bri.tailleX > this._x && bri.x < this._x + this._tailleX
					&& bri.y + bri.tailleY > this._y && bri.y < this._y + this._tailleY
					&& bri.isActive)
				{
					// An invincible ball counts no sides and keeps its velocity, so it passes
					// straight through.
					if (!this._estInvincible)
					{
						// Collision par le haut
						if (this._y < bri.y && this._y + this._tailleY > bri.y && this._vy > 0)
						{
							COLLISION_HAUT = true;
							nbCollisionHaut++;
						}

						// Collision par le bas
						if (this._y < bri.y + bri.tailleY && this._y + this._tailleY > bri.y + bri.tailleY && this._vy < 0)
						{
							COLLISION_BAS = true;
							nbCollisionBas++;
						}

						// Collision par la gauche
						if (this._x < bri.x && this._x + this._tailleX > bri.x && this._vx > 0)
						{
							COLLISION_GAUCHE = true;
							nbCollisionGauche++;

						}

						// Collision par la droite
						if  (this._x < bri.x + bri.tailleX && this._x + this._tailleX > bri.x + bri.tailleX && this._vx < 0)
						{
							COLLISION_DROITE = true;
							nbCollisionDroite++;
						}
					}

					result = true;
					bri.Toucher(this._estInvincible);
					this._tabBriquesTouchees.Add(bri);
					// Every hit counts toward the speed-up, invincible ones included.
					this._nbBriquesTouchees++;
				}
			}

			if (!this._estInvincible)
			{
				// 4 px for a 20 px ball.
				int differenceMinimale = this._tailleX / 5;
				// Corners are only decided for a single brick. When two sides touch, the side
				// where the ball overhangs less wins. If the overhangs differ by no more than
				// differenceMinimale, both counts stay equal and both axes flip below.
				if (this._tabBriquesTouchees.Count == 1)
				{
					foreach(Brique bri in this._tabBriquesTouchees)
					{
						if ((COLLISION_HAUT && COLLISION_GAUCHE))
						{
							// Example: 12 px of horizontal overhang against 3 px vertical is more
							// than 4, so the top count drops and the hit is treated as a left-side
							// hit.
							if (bri.x - this._x - (bri.y - this._y) > differenceMinimale)
								nbCollisionHaut--;
							else if (bri.y - this._y - (bri.x - this._x) > differenceMinimale)
								nbCollisionGauche--;
						}
						else if ((COLLISION_HAUT && COLLISION_DROITE))
						{
							if (this._x + this._tailleX - (bri.x + bri.tailleX) - (bri.y - this._y) > differenceMinimale)
								nbCollisionHaut--;
							else if (bri.y - y - (this._x + this._tailleX - (bri.x + bri.tailleX)) > differenceMinimale)
								nbCollisionDroite--;
						}
						else if ((COLLISION_BAS && COLLISION_GAUCHE))
						{
							if (bri.x - this._x - (this._y + this._tailleY - (bri.y + bri.tailleY)) > differenceMinimale)
								nbCollisionBas--;
							else if (this._y + this._tailleY - (bri.y + bri.tailleY) - (bri.x - this._x) > differenceMinimale)
								nbCollisionGauche--;
						}
						else if ((COLLISION_BAS && COLLISION_DROITE))
						{
							if (this._x + this._tailleX - (bri.x + bri.tailleX) - (this._y + this._tailleY - (bri.y + bri.tailleY)) > differenceMinimale)
								nbCollisionBas--;
							else if (this._y + this._tailleY - (bri.y + bri.tailleY) - (this._x + this._tailleX - (bri.x + bri.tailleX)) > differenceMinimale)
								nbCollisionDroite--;
						}
					}
				}

				// The side with the most hits wins. The listed two-way ties flip both axes. Any
				// other tie, including no side at all, leaves the velocity unchanged.
				if (nbCollisionGauche > nbCollisionDroite && nbCollisionGauche > nbCollisionHaut && nbCollisionGauche > nbCollisionBas)
				{
					if (this._vx > 0)
						this._vx = -this._vx;
				}
				else if (nbCollisionDroite > nbCollisionGauche && nbCollisionDroite > nbCollisionHaut && nbCollisionDroite > nbCollisionBas)
				{
					if (this._vx < 0)
						this._vx = -this._vx;
				}
				else if (nbCollisionHaut > nbCollisionGauche && nbCollisionHaut > nbCollisionDroite && nbCollisionHaut > nbCollisionBas)
				{
					if (this._vy > 0)
						this._vy = -this._vy;
				}
				else if (nbCollisionBas > nbCollisionGauche && nbCollisionBas > nbCollisionDroite && nbCollisionBas > nbCollisionHaut)
				{
					if (this._vy < 0)
						this._vy = -this._vy;
				}
				else if (nbCollisionGauche == nbCollisionHaut && nbCollisionGauche > nbCollisionDroite && nbCollisionGauche > nbCollisionBas)
				{
					if (this._vx > 0)
						this._vx = -this._vx;
					if (this._vy > 0)
						this._vy = -this._vy;
				}
				else if (nbCollisionGauche == nbCollisionBas && nbCollisionGauche > nbCollisionDroite && nbCollisionGauche > nbCollisionHaut)
				{
					if (this._vx > 0)
						this._vx = -this._vx;
					if (this._vy < 0)
						this._vy = -this._vy;
				}
				else if (nbCollisionDroite == nbCollisionHaut && nbCollisionDroite > nbCollisionGauche && nbCollisionDroite > nbCollisionBas)
				{
					if (this._vx < 0)
						this._vx = -this._vx;
					if (this._vy > 0)
						this._vy = -this._vy;
				}
				else if (nbCollisionDroite == nbCollisionBas && nbCollisionDroite > nbCollisionGauche && nbCollisionDroite > nbCollisionHaut)
				{
					if (this._vx < 0)
						this._vx = -this._vx;
					if (this._vy < 0)
						this._vy = -this._vy;
				}


			}
			return result;
		}

		/// <summary>
		/// Calcule l'impact de la balle sur la raquette pour définir les composantes X et Y de la balle
		/// </summary>
		/// <param name="raquetteX">Position X de la raquette</param>
		/// <param name="tailleRaquetteX">Taille X de la raquette</param>
		public void CalculerImpact(int raquetteX, int tailleRaquetteX)
		{
			// Offset of the ball's centre from the paddle's centre. Negative means left of centre,
			// which sends the ball left.
			int milieuBalleX = (int)(this._x + this._tailleX / 2 - (raquetteX + tailleRaquetteX / 2));
			
			// The divisor is larger than any overlap offset, and 0.95 keeps |vx| below _v, so vy
			// stays non-zero and upward. Paddle 100, ball 20, offset -15: vx = -15/70 × 0.95 × 4 ≈
			// -0.81 and vy ≈ -3.92.
			this._vx = (float)milieuBalleX / (float)(tailleRaquetteX / 2 + this._tailleX) * RAPPORT_XY_RAQUETTE_EXTREMITE * this._v;

			this._vy = -(float)System.Math.Sqrt(this._v * this._v - this._vx * this._vx);
		}

		/// <summary>
		/// Augmente la vitesse de la balle
		/// </summary>
		/// <param name="bonus">true : donné par le bonus // false : pas donné par le bonus</param>
		public void AugmenterVitesse(bool bonus)
		{
			// Both components scale by the same factor, so the direction is kept. Because the
			// limit is checked first, 7.9 × 1.5 gives 11.85.
			if (this._v < _VITESSE_MAXIMALE)
			{
				if (bonus)
				{
					this._vx *= _COEFFICIENT_AUGMENTATION_VITESSE_BONUS;
					this._vy *= _COEFFICIENT_AUGMENTATION_VITESSE_BONUS;
				}
				else	// Si la vitesse n'est pas donnée par un bonus on l'augmente moins vite pour ne pas être trop rapide
				{
					this._vx *= _COEFFICIENT_AUGMENTATION_VITESSE;
					this._vy *= _COEFFICIENT_AUGMENTATION_VITESSE;
				}
				this._v = (float)System.Math.Sqrt(this._vx * this._vx + this._vy * this._vy);
			}
		}

		/// <summary>
		/// Diminue la vitesse de la balle
		/// </summary>
		public void DiminuerVitesse()
		{
			// 2.1 × 0.75 gives 1.575, below the minimum.
			if (this._v > _VITESSE_MINIMALE)
			{
				this._vx *= _COEFFICIENT_DIMINUTION_VITESSE;
				this._vy *= _COEFFICIENT_DIMINUTION_VITESSE;
				this._v = (float)System.Math.Sqrt(this._vx * this._vx + this._vy * this._vy);
			}
		}

		/// <summary>
		/// Teste si la vitesse doit être augmentée
		/// </summary>
		public void TesterAugmentationVitesse()
		{
			// Any hits beyond 5 are discarded when the count resets, giving +5% per batch.
			if (this._nbBriquesTouchees >= _NB_BRIQUES_AUGMENTATION_VITESSE)
			{
				this._nbBriquesTouchees = 0;
				this.AugmenterVitesse(false);
			}
		}

		public void AugmenterTaille(Device d)
		{
			if (this._tailleX < _TAILLE_MAXIMALE && this._tailleY < _TAILLE_MAXIMALE)
			{
				// Moving by half the growth keeps the centre in place while the size steps by 10.
				this._x -= _TAILLE_VARIATION / 2;
				this._y -= _TAILLE_VARIATION / 2;

				this._tailleX += _TAILLE_VARIATION;
				this._tailleY += _TAILLE_VARIATION;

				this.ChargerTexture(d);
			}
		}

		public void DiminuerTaille(Device d)
		{
			if (this._tailleX > _TAILLE_MINIMALE && this._tailleY > _TAILLE_MINIMALE)
			{
				this._x += _TAILLE_VARIATION / 2;
				this._y += _TAILLE_VARIATION / 2;

				this._tailleX -= _TAILLE_VARIATION;
				this._tailleY -= _TAILLE_VARIATION;
				this.ChargerTexture(d);
			}
		}

		#endregion
		
		#region Accesseurs

		/// <summary>
		/// Position X de la balle
		/// </summary>
		public int x
		{
			// Truncates toward zero.
			get { return (int)this._x; }
			set { this._x = value; }
		}

		/// <summary>
		/// Position Y de la balle
		/// </summary>
		public int y
		{
			get { return (int)this._y; }
			set { this._y = value; }
		}

		/// <summary>
		/// Vitesse X de la balle
		/// </summary>
		public float vx
		{
			get { return this._vx; }
			set { this._vx = value; }
		}

		/// <summary>
		/// Vitesse Y de la balle
		/// </summary>
		public float vy
		{
			get { return this._vy; }
			set { this._vy = value; }
		}

		/// <summary>
		/// Taille X de la balle
		/// </summary>
		public int tailleX
		{
			get { return this._tailleX; }
			set { this._tailleX = value; }
		}

		/// <summary>
		/// Taille Y de la balle
		/// </summary>
		public int tailleY
		{
			get { return this._tailleY; }
			set { this._tailleY = value; }
		}

		/// <summary>
		/// Etat de collement de la balle
		/// </summary>
		public bool estCollee
		{
			get {return this._estCollee;}
			set {this._estCollee = value;}
		}

		/// <summary>
		/// Etat d'invicibilité de la balle
		/// </summary>
		public bool estInvincible
		{
			get {return this._estInvincible;}
			set {this._estInvincible = value;}
		}

		/// <summary>
		/// Tableau des briques touchées par la balle
		/// </summary>
		public ArrayList tabBriquesTouchees
		{
			get { return this._tabBriquesTouchees; }
		}
		#endregion
	}
}
