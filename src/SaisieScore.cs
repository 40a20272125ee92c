/*
 * Runs the high-score name entry screen. A carousel selects one of the allowed characters and
 * shows it large, with its neighbours on each side. The chosen characters build a name of at most
 * MAX_CAR_NOM, which is passed with the score to HighScores. ChargerTexture must run once a
 * Direct3D device exists and before Dessiner, since it creates the fonts and every texture that
 * Dessiner and the navigation methods switch between. Mouse clicks, mouse moves and key presses
 * all act on the same state: the carousel index _courant, the name string, and the texture fields
 * that choose red or blue (hovered) images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Resources;
using System.IO;
using System.Drawing.Imaging;

namespace JalviLia
{
	/// <summary>
	/// Affichage et gestion de la saisie du score
	/// </summary>
	public class SaisieScore
	{
		#region CONSTANTES
        /// <summary>
        /// Length limit checked before each append from a click, Space or a typed character;
        /// AjouterCaractere does not check it itself.
        /// </summary>
        public static int MAX_CAR_NOM = 10;
        /// <summary>
        /// Carousel order, 26 letters then 10 digits. An index into it selects the same character
        /// in all four texture arrays, and each character's resource names are that character
        /// followed by "_r" or "_b".
        /// </summary>
        public static string STR_AUTORISES = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        public static string STR_SCORE = "Score : ";
        public static string STR_NOM = "Entrez votre nom";

        /// <summary>
        /// Screen layout in pixels. Regions with _X, _Y, _L and _H are both drawing positions and
        /// click or hover boxes, while the text bands span the full _width.
        /// </summary>
        public static int SCORE_X = 0; public static int SCORE_Y = 0; public static int SCORE_H = 100;
        public static int ENTREZ_X = 0; public static int ENTREZ_Y = 100; public static int ENTREZ_H = 100;
        /// <summary>
        /// The previous and next slots are 70x70 and the current slot is 150x150, matching the
        /// sizes the character textures are loaded at.
        /// </summary>
        public static int PRECEDENT_X = 220; public static int PRECEDENT_Y = 230; public static int PRECEDENT_L = 70; public static int PRECEDENT_H = 70;
        public static int COURANT_X = 320; public static int COURANT_Y = 190; public static int COURANT_L = 150; public static int COURANT_H = 150;
        public static int SUIVANT_X = 500; public static int SUIVANT_Y = 230; public static int SUIVANT_L = 70; public static int SUIVANT_H = 70;
        public static int NOM_X = 0; public static int NOM_Y = 500; public static int NOM_H = 150;
		public static int FLECHE_GAUCHE_X = 100; public static int FLECHE_GAUCHE_Y = 220; 
		public static int FLECHE_DROITE_X = 590; public static int FLECHE_DROITE_Y = 220; 
		public static int FLECHE_L = 100; public static int FLECHE_H = 100;
        public static int OK_X = 460; public static int OK_Y = 340; public static int OK_L = 100; public static int OK_H = 100;
        public static int EFF_X = 240; public static int EFF_Y = 340; public static int EFF_L = 100; public static int EFF_H = 100;
		#endregion
	
		#region MEMBRES PRIVES
		private MemoryStream _stream;
		private ResourceManager _rm;
		private Texture _textureImage;
		private Texture _textureFG, _textureFD;
		private Texture _textureOK, _textureEff;
		private Texture _textureCourant, _textureSuivant, _texturePrecedent;
		private Texture _textureFRG, _textureFRD, _textureFBG, _textureFBD, _textureOKR, _textureEffR, _textureOKB, _textureEffB;
		/// <summary>
		/// Indexed like STR_AUTORISES: B holds blue 150x150 images (current, hovered), R red
		/// 150x150 (current), P red 70x70 (neighbours), N blue 70x70 (letters of the entered name).
		/// </summary>
		private Texture[] _textureCarB, _textureCarR, _textureCarP, _textureCarN;
		private System.Drawing.Font _font1, _font2;
		private Microsoft.DirectX.Direct3D.Font _d3DFont1, _d3DFont2;
        private char[] _carAutorises;
        /// <summary>
        /// Carousel position, kept between 0 and _carAutorises.Length-1 by the wrapping in Avancer,
        /// Reculer and ToucheEnfoncee.
        /// </summary>
        private int _courant;
        private char _carCourant, _carPrecedent, _carSuivant;		 
		private int _width;
		private string _nom;
		private int _score;
		private HighScores _highScores;
		private Jeu _jeu;
		#endregion
		
		#region CONSTRUCTEURS
		/// <summary>
		/// Only plain data is prepared here; the texture arrays are sized but stay empty until
		/// ChargerTexture fills them. The carousel starts on 'A', with '9' before it and 'B' after
		/// it, which the initial textures set in ChargerTexture mirror.
		/// </summary>
		public SaisieScore(Jeu jeu, HighScores highScores)
		{
			_jeu = jeu;
			_width = jeu.width;
			_rm = jeu.rm;
			_highScores = highScores;
            _carAutorises = STR_AUTORISES.ToCharArray();		    
			_score = 0;
		    _nom = "";
            _font1 = new System.Drawing.Font(FontFamily.GenericSerif, 50);
            _font2 = new System.Drawing.Font(FontFamily.GenericSerif, 100);
			_courant = 0;
			_carCourant = _carAutorises[0];
			_carPrecedent = _carAutorises[_carAutorises.Length-1];
			_carSuivant = _carAutorises[1];
            _textureCarB = new Texture[STR_AUTORISES.Length]; _textureCarR = new Texture[STR_AUTORISES.Length];
            _textureCarP = new Texture[STR_AUTORISES.Length]; _textureCarN = new Texture[STR_AUTORISES.Length];			
		}
		#endregion
		
		#region METHODES
		/// <summary>
		/// Each resource image is saved into one shared memory stream and decoded by TextureLoader.
		/// The stream is rewound before each Save, since the loader reads it to its end, and after
		/// it so the loader reads from the start. Through the colour key, black pixels become
		/// transparent.
		/// </summary>
		public void ChargerTexture(Device device)
		{
			_d3DFont1 = new Microsoft.DirectX.Direct3D.Font(device, _font1);
			_d3DFont2 = new Microsoft.DirectX.Direct3D.Font(device, _font2);
			_stream = new MemoryStream();

			// fond
            ((Bitmap)_rm.GetObject("Fond2")).Save(_stream,ImageFormat.Jpeg); _stream.Position = 0;			
		    // Only the background is re-encoded as JPEG and sized 800x600; the other images go
		    // through BMP.
		    _textureImage = TextureLoader.FromStream(device, _stream, 800, 600, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			
			// fleches
			_stream.Position = 0;
			((Bitmap)_rm.GetObject("FlecheG_r")).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;			
		    _textureFRG = TextureLoader.FromStream(device, _stream, FLECHE_L, FLECHE_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			_stream.Position = 0; ((Bitmap)_rm.GetObject("FlecheD_r")).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;			
		    _textureFRD = TextureLoader.FromStream(device, _stream, FLECHE_L, FLECHE_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			_stream.Position = 0; ((Bitmap)_rm.GetObject("FlecheG_b")).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;			
		    _textureFBG = TextureLoader.FromStream(device, _stream, FLECHE_L, FLECHE_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			_stream.Position = 0; ((Bitmap)_rm.GetObject("FlecheD_b")).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;			
		    _textureFBD = TextureLoader.FromStream(device, _stream, FLECHE_L, FLECHE_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			
			// ok et effacer
			_stream.Position = 0; ((Bitmap)_rm.GetObject("Ok_r")).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;			
		    _textureOKR = TextureLoader.FromStream(device, _stream, OK_L, OK_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			_stream.Position = 0; ((Bitmap)_rm.GetObject("Ok_b")).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;			
		    _textureOKB = TextureLoader.FromStream(device, _stream, OK_L, OK_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			_stream.Position = 0; ((Bitmap)_rm.GetObject("Eff_r")).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;			
		    _textureEffR = TextureLoader.FromStream(device, _stream, EFF_L, EFF_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			_stream.Position = 0; ((Bitmap)_rm.GetObject("Eff_b")).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;			
		    _textureEffB = TextureLoader.FromStream(device, _stream, EFF_L, EFF_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			
			// caracteres rouge
			for (int i = 0; i < STR_AUTORISES.Length; i++)
			{
				// The resource name is the character plus a colour suffix, so 'K' gives "K_r". If
				// no resource has that name, GetObject returns null and the Save call throws.
				string ressource = _carAutorises[i].ToString() + "_r";
			    _stream.Position = 0; ((Bitmap)_rm.GetObject(ressource)).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;
			    _textureCarR[i] = TextureLoader.FromStream(device, _stream, COURANT_L, COURANT_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			}
			
			// caracteres bleus
			for (int i = 0; i < STR_AUTORISES.Length; i++)
			{
				string ressource = _carAutorises[i].ToString() + "_b";
			    _stream.Position = 0; ((Bitmap)_rm.GetObject(ressource)).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;			
			    _textureCarB[i] = TextureLoader.FromStream(device, _stream, COURANT_L, COURANT_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			}
			
			// caracteres precedents
			for (int i = 0; i < STR_AUTORISES.Length; i++)
			{
				// Same red images as the loop above, loaded again at the smaller neighbour size.
				string ressource = _carAutorises[i].ToString() + "_r";
			    _stream.Position = 0; ((Bitmap)_rm.GetObject(ressource)).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;
			    _textureCarP[i] = TextureLoader.FromStream(device, _stream, PRECEDENT_L, PRECEDENT_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			}
			
			// noms
			for (int i = 0; i < STR_AUTORISES.Length; i++)
			{
				// Blue images at the neighbour size, used by Dessiner for the characters already
				// entered.
				string ressource = _carAutorises[i].ToString() + "_b";
			    _stream.Position = 0; ((Bitmap)_rm.GetObject(ressource)).Save(_stream,ImageFormat.Bmp); _stream.Position = 0;	
			    _textureCarN[i] = TextureLoader.FromStream(device, _stream, PRECEDENT_L, PRECEDENT_H, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());
			}
			// Initial visible state: red (unhovered) arrows and buttons, with the carousel at
			// index 0, so 'A' is current, 'B' is next and the last character '9' is previous.
			_textureFG = _textureFRG;
			_textureFD = _textureFRD;
			_textureOK = _textureOKR;
			_textureEff = _textureEffR;
			_textureCourant = _textureCarR[0];
			_textureSuivant = _textureCarP[1];
			_texturePrecedent = _textureCarP[STR_AUTORISES.Length-1];			
		}		
		
		public void Dessiner(Sprite s)
		{
			// The background is drawn first so everything after it appears on top; both text
			// rectangles span the full width and are centred.
			s.Draw2D(_textureImage, new Point(0, 0), 0, new Point(0, 0), Color.White);			
			_d3DFont1.DrawText(s, STR_SCORE +_score.ToString(),new Rectangle(SCORE_X, SCORE_Y, _width, SCORE_H) ,DrawTextFormat.WordBreak|DrawTextFormat.Center, Color.White);
			_d3DFont1.DrawText(s, STR_NOM, new Rectangle(ENTREZ_X, ENTREZ_Y, _width, ENTREZ_H),DrawTextFormat.WordBreak|DrawTextFormat.Center, Color.White);			

			s.Draw2D(_textureFG, new Point(0, 0), 0, new Point(FLECHE_GAUCHE_X, FLECHE_GAUCHE_Y), Color.White);
			s.Draw2D(_textureFD, new Point(0, 0), 0, new Point(FLECHE_DROITE_X, FLECHE_DROITE_Y), Color.White);
			s.Draw2D(_textureCourant, new Point(0, 0), 0, new Point(COURANT_X, COURANT_Y), Color.White);
			s.Draw2D(_textureSuivant, new Point(0, 0), 0, new Point(SUIVANT_X, SUIVANT_Y), Color.White);
			s.Draw2D(_texturePrecedent, new Point(0, 0), 0, new Point(PRECEDENT_X, PRECEDENT_Y), Color.White);
			s.Draw2D(_textureOK, new Point(0, 0), 0, new Point(OK_X, OK_Y), Color.White);
			s.Draw2D(_textureEff, new Point(0, 0), 0, new Point(EFF_X, EFF_Y), Color.White);

			// Each entered character is looked up in STR_AUTORISES to pick its small blue texture,
			// and the characters are placed left to right 80 pixels apart: with ten characters,
			// the last one starts at 5 + 9*80 = 725.
			char[] tabCar = _nom.ToCharArray();
			
			for (int l = 0; l < tabCar.Length; l++)
			{
				int index = STR_AUTORISES.IndexOf(tabCar[l]);
				Texture textureCar = _textureCarN[index];
				s.Draw2D(textureCar, new Point(0, 0), 0, new Point(5+l*80, NOM_Y), Color.White);
			}
		}
		
		/// <summary>
		/// Steps the carousel forward with wrap-around, then recomputes the neighbours: from index
		/// 35 ('9') it goes to 0 ('A'), with previous 35 and next 1. The current image is reset to
		/// red even when the mouse is over it, and stays red until the next SourisBouge call.
		/// </summary>
		public void Avancer()
		{
			if (_courant == _carAutorises.Length-1)
			{
				_courant = 0;
			}
			else
			{
				_courant++;
			}
			int p, s;
			if (_courant == 0)
			{
				p = _carAutorises.Length-1;
			}
			else
			{
				p = _courant - 1;
			}
			if (_courant == _carAutorises.Length-1)
			{
				s = 0;
			}
			else
			{
				s = _courant + 1;
			}	
			_carCourant = _carAutorises[_courant];
			_textureCourant = _textureCarR[_courant];
			_texturePrecedent = _textureCarP[p];
			_textureSuivant = _textureCarP[s];
			_jeu.JouerSon("Pouc");
		}
		
		/// <summary>
		/// Mirror of Avancer: from index 0 ('A') it goes to 35 ('9'), with previous 34 ('8') and
		/// next 0 ('A').
		/// </summary>
		public void Reculer()
		{
			if (_courant == 0)
			{
				_courant = _carAutorises.Length-1;
			}
			else
			{
				_courant--;
			}
			int p, s;
			if (_courant == 0)
			{
				p = _carAutorises.Length-1;
			}
			else
			{
				p = _courant - 1;
			}
			if (_courant == _carAutorises.Length-1)
			{
				s = 0;
			}
			else
			{
				s = _courant + 1;
			}
			_carCourant = _carAutorises[_courant];
			_textureCourant = _textureCarR[_courant];
			_texturePrecedent = _textureCarP[p];
			_textureSuivant = _textureCarP[s];
			_jeu.JouerSon("Pouc");
		}
	
		public void AffecterScore(int score)
		{
			_score = score;
		}
		
		/// <summary>
		/// Plays the sound and appends with no length or character check; the callers in this class
		/// enforce MAX_CAR_NOM before calling.
		/// </summary>
		public void AjouterCaractere(char caractere)
		{
			_jeu.JouerSon("Tchac");
			_nom += caractere.ToString();
		}
		
		/// <summary>
		/// Hands the current name and score to HighScores.
		/// </summary>
		public void EnregistrerNom()
		{	
			_highScores.EnregistrerScore(_nom, _score);
		}
		
		/// <summary>
		/// Hit tests use strict inequalities, so a click exactly on a box edge is ignored; the left
		/// arrow accepts x from 101 to 199 and y from 221 to 319. The first matching box in the
		/// else-if chain wins.
		/// </summary>
		public void SourisClick(int x, int y)
		{
			if (x > FLECHE_GAUCHE_X && y > FLECHE_GAUCHE_Y && x < FLECHE_GAUCHE_X + FLECHE_L && y < FLECHE_GAUCHE_Y + FLECHE_H)
			{
				Reculer();
			}
			else if (x > FLECHE_DROITE_X && y > FLECHE_DROITE_Y && x < FLECHE_DROITE_X + FLECHE_L && y < FLECHE_DROITE_Y + FLECHE_H)
			{
				Avancer();
			}
			else if (x > COURANT_X && y > COURANT_Y && x < COURANT_X + COURANT_L && y < COURANT_Y + COURANT_H)
			{
				// Clicking the large current character appends it while the name is shorter than
				// MAX_CAR_NOM.
				if (_nom.Length < MAX_CAR_NOM) AjouterCaractere(_carCourant);
			}
			else if (x > OK_X && y > OK_Y && x < OK_X + OK_L && y < OK_Y + OK_H)
			{
				// OK records the name only when it is not empty.
				if (_nom.Length > 0) EnregistrerNom();
			}
			else if (x > EFF_X && y > EFF_Y && x < EFF_X + EFF_L && y < EFF_Y + EFF_H)
			{
				// The erase button removes the last character and does nothing on an empty name.
				if (_nom.Length > 0) _nom = _nom.Remove(_nom.Length - 1,1); 
			}
		}
		
		/// <summary>
		/// Backspace, Enter, Right and Left are handled and return at once; every other key falls
		/// through to the character match below.
		/// </summary>
		public void ToucheEnfoncee(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Back)
			{
				if (_nom.Length > 0) _nom = _nom.Remove(_nom.Length - 1,1);
				return;
			}	
			if (e.KeyCode == Keys.Enter)
			{
				if (_nom.Length > 0) EnregistrerNom();
				return;
			}
			if (e.KeyCode == Keys.Right)
			{
				Avancer();
				return;
			}
			if (e.KeyCode == Keys.Left)
			{
				Reculer();
				return;
			}
			// Space appends the current carousel character and does not return. Its key value, 32,
			// matches no allowed character, so the loop below adds nothing more.
			if (e.KeyCode == Keys.Space && _nom.Length < MAX_CAR_NOM) AjouterCaractere(_carCourant);
		    // For letter keys KeyValue is the uppercase code (Keys.A is 65, 'A'), and for the
		    // top-row digits it is 48 to 57, so these match STR_AUTORISES directly. Numeric keypad
		    // digits have other codes and match nothing.
		    char car = (char)e.KeyValue;
			int i=0;
			while (i < _carAutorises.Length && car != _carAutorises[i])
			{
				i++;
			}
			// A matched key appends its character if there is room, and moves the carousel to it
			// even when the name is full. The neighbours are recomputed as in Avancer, so 'Z' at
			// index 25 gives previous 'Y' and next '0'. Unlike Avancer, no carousel sound plays.
			if (i != _carAutorises.Length)
			{
				if (_nom.Length < MAX_CAR_NOM) AjouterCaractere(car);
				_courant = i;
				int p, s;
				if (_courant == 0)
				{
					p = _carAutorises.Length-1;
				}
				else
				{
					p = _courant - 1;
				}
				if (_courant == _carAutorises.Length-1)
				{
					s = 0;
				}
				else
				{
					s = _courant + 1;
				}
				_carCourant = _carAutorises[_courant];
				_textureCourant = _textureCarR[_courant];
				_texturePrecedent = _textureCarP[p];
				_textureSuivant = _textureCarP[s];
			}
		}
		
		/// <summary>
		/// Each box is tested on its own. The boxes do not overlap, so at most one element shows
		/// its blue texture and all the others revert to red; the current character uses the large
		/// blue image at index _courant.
		/// </summary>
		public void SourisBouge(int x, int y)
		{
			if (x > FLECHE_GAUCHE_X && y > FLECHE_GAUCHE_Y && x < FLECHE_GAUCHE_X + FLECHE_L && y < FLECHE_GAUCHE_Y + FLECHE_H)
			{
				_textureFG = _textureFBG;
			}
			else
			{
				_textureFG = _textureFRG;
			}
			if (x > FLECHE_DROITE_X && y > FLECHE_DROITE_Y && x < FLECHE_DROITE_X + FLECHE_L && y < FLECHE_DROITE_Y + FLECHE_H)
			{
				_textureFD = _textureFBD;
			}
			else
			{
				_textureFD = _textureFRD;
			}
			if (x > COURANT_X && y > COURANT_Y && x < COURANT_X + COURANT_L && y < COURANT_Y + COURANT_H)
			{
				_textureCourant = _textureCarB[_courant];
			}
			else
			{
				_textureCourant = _textureCarR[_courant];
			}
			if (x > OK_X && y > OK_Y && x < OK_X + OK_L && y < OK_Y + OK_H)
			{
				_textureOK = _textureOKB;
			}
			else
			{
				_textureOK = _textureOKR;
			}
			if (x > EFF_X && y > EFF_Y && x < EFF_X + EFF_L && y < EFF_Y + EFF_H)
			{
				_textureEff = _textureEffB;
			}
			else
			{
				_textureEff = _textureEffR;
			}
		}		
		

		#endregion	
		
	}
}
