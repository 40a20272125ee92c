/*
 * Creates falling pickups dropped at a brick position: a static cumulative table, built by
 * ConstruireTableauBonus, turns a random number between 0 and 1 into one of 21 kinds, each with
 * its own image name, size, fall speed and score. ChargerTexture must run before Dessiner.
 * CalculerPosition moves the pickup straight down, and TesterCollisionRaquette and TesterLimites
 * report whether it meets the paddle or has passed a given height.
 */
using System;
using System.IO;
using System.Resources;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace JalviLia
{
	/// <summary>
	/// Classe représentant les bonus de GrosseBalle
	/// </summary>
	public class Bonus
	{
		#region Constantes
		/// <summary>
		/// Values 0 to 20 are also the indexes of the weight table and the cases of the
		/// constructor's switch, so all three must keep the same order; TOTAL is the count, not a
		/// kind.
		/// </summary>
		public enum type {
			/// <value>BONUS_VITESSE_BALLE_AUGMENTE</value>
			BONUS_VITESSE_BALLE_AUGMENTE = 0,
			/// <value>BONUS_VITESSE_BALLE_DIMINUE</value>
			BONUS_VITESSE_BALLE_DIMINUE = 1,
			/// <value>BONUS_TAILLE_RAQUETTE_AUGMENTE</value>
			BONUS_TAILLE_RAQUETTE_AUGMENTE = 2,
			/// <value>BONUS_TAILLE_RAQUETTE_DIMINUE</value>
			BONUS_TAILLE_RAQUETTE_DIMINUE = 3,
			/// <value>BONUS_COLLE</value>
			BONUS_COLLE = 4,
			/// <value>BONUS_TROIS_BALLES</value>
			BONUS_TROIS_BALLES = 5,
			/// <value>BONUS_TAILLE_BALLE_AUGMENTE</value>
			BONUS_TAILLE_BALLE_AUGMENTE = 6,
			/// <value>BONUS_TAILLE_BALLE_DIMINUE</value>
			BONUS_TAILLE_BALLE_DIMINUE = 7,
			/// <value>BONUS_MITRAILLETTE</value>
			BONUS_MITRAILLETTE = 8,
			/// <value>BONUS_VIE_SUPPLEMENTAIRE</value>
			BONUS_VIE_SUPPLEMENTAIRE = 9,
			/// <value>BONUS_BARRE_INVINCIBILITE</value>
			BONUS_BARRE_INVINCIBILITE = 10,
			/// <value>BONUS_BALLE_INVINCIBLE</value>
			BONUS_BALLE_INVINCIBLE = 11,
			/// <value>BONUS_HIC</value>
			BONUS_HIC = 12,
            BONUS_FRUIT_ANANAS = 13,
			BONUS_FRUIT_BANANE = 14,
			BONUS_FRUIT_CERISES = 15,
			BONUS_FRUIT_CITRON = 16,
			BONUS_FRUIT_FRAISE = 17,
			BONUS_FRUIT_FRAMBOISE = 18,
			BONUS_FRUIT_KIWI = 19,
			BONUS_FRUIT_POMME = 20,
			TOTAL = 21,
		}
		/// <summary>
		/// These are the defaults for kinds 0 to 11; kinds 12 to 20 override size and score and,
		/// for the fruits, fall speed.
		/// </summary>
		private const float _VITESSE_INITIALE = 2.0f;
		private const int _TAILLE_INITIALE_X = 40;
		private const int _TAILLE_INITIALE_Y = 20;
		private const int _SCORE_BONUS = 1000;
		#endregion

		#region Attributs
		private MemoryStream _stream;
		private ResourceManager _rm;

		private float _x;
		private float _y;

		private int _tailleX = _TAILLE_INITIALE_X;
		private int _tailleY = _TAILLE_INITIALE_Y;
		private float _vy = _VITESSE_INITIALE;
		private Texture _texture;
		private string _nomFichier;
		private int _score = _SCORE_BONUS;
		private bool _afficherScore;
		private type _typeBonus;
		#endregion

		#region Constructeurs
		/// <summary>
		/// Cumulative thresholds on a 0 to 1000 scale, shared by every instance; they stay zero
		/// until ConstruireTableauBonus runs.
		/// </summary>
		static private int[] tabApparitionBonus = new int[(int)type.TOTAL];

		/// <summary>
		/// Must run before any Bonus is built: with an all-zero table, any draw above zero would
		/// walk past the last entry in the constructor's search.
		/// </summary>
		public static void ConstruireTableauBonus()
		{
			int[] tabProbaApparitionBonus = new int[(int) type.TOTAL];
			
			// These are relative weights, not percentages; their sum here is 1252.
			tabProbaApparitionBonus[0] = 80;
			tabProbaApparitionBonus[1] = 120;
			tabProbaApparitionBonus[2] = 140;
			tabProbaApparitionBonus[3] = 100;
			tabProbaApparitionBonus[4] = 160;
			tabProbaApparitionBonus[5] = 160;
			tabProbaApparitionBonus[6] = 120;
			tabProbaApparitionBonus[7] = 80;
			tabProbaApparitionBonus[8] = 80;
			tabProbaApparitionBonus[9] = 20;
			tabProbaApparitionBonus[10] = 60;

			tabProbaApparitionBonus[11] = 30;
			tabProbaApparitionBonus[12] = 40;
			tabProbaApparitionBonus[13] = 10;
			tabProbaApparitionBonus[14] = 8;
			tabProbaApparitionBonus[15] = 5;
			tabProbaApparitionBonus[16] = 10;
			tabProbaApparitionBonus[17] = 10;
			tabProbaApparitionBonus[18] = 6;
			tabProbaApparitionBonus[19] = 8;
			tabProbaApparitionBonus[20] = 5;

			int total = 0;
			for (int i = 0; i < (int) type.TOTAL; i++)
				total += tabProbaApparitionBonus[i];

			int proba = 0;
			for (int i = 0; i < (int) type.TOTAL - 1; i++)
			{
				// Each threshold adds this kind's share of 1000, truncated: kind 0 gets
				// 80*1000/1252 = 63, and kind 1 reaches 63 + 95 = 158.
				tabApparitionBonus[i] = proba + tabProbaApparitionBonus[i] * 1000 / total;
				proba = tabApparitionBonus[i];
			}
			// Forcing the last threshold to 1000 absorbs the truncation losses, so the search
			// always stops for draws up to 1000.
			tabApparitionBonus[(int) type.TOTAL - 1] = 1000;
		}

		public Bonus(int x, int y, double aleatoire, ResourceManager rm)
		{
			this._x = x;
			this._y = y;
			this._rm = rm;

			// For aleatoire between 0 and 1, alea runs from 0 to 1000.
			int alea = (int)(aleatoire * 1000);
			int i = 0;
			this._afficherScore = false;

			// Finds the first threshold at or above alea: alea 100 passes 63 and stops at 158,
			// giving kind 1, while alea 0 gives kind 0.
			while (tabApparitionBonus[i] < alea) {
				i++;
			}
			switch (i) {
				case 0:
					this._nomFichier = "BonusBR";
					this._typeBonus = type.BONUS_VITESSE_BALLE_AUGMENTE;
					break;
        			case 1:
					this._nomFichier = "BonusBL";
					this._typeBonus = type.BONUS_VITESSE_BALLE_DIMINUE;
					break;
			        case 2:
					this._nomFichier = "BonusRG";
					this._typeBonus = type.BONUS_TAILLE_RAQUETTE_AUGMENTE;
					break;
        	        	case 3:
					this._nomFichier = "BonusRP";
					this._typeBonus = type.BONUS_TAILLE_RAQUETTE_DIMINUE;
					break;
			        case 4:
					this._nomFichier = "BonusRC";
					this._typeBonus = type.BONUS_COLLE;
					break;
			        case 5:
					this._nomFichier = "BonusBT";
					this._typeBonus = type.BONUS_TROIS_BALLES;
					break;
        		    	case 6:
					this._nomFichier = "BonusBG";
					this._typeBonus = type.BONUS_TAILLE_BALLE_AUGMENTE;
					break;
		        	case 7:
					this._nomFichier = "BonusBP";
					this._typeBonus = type.BONUS_TAILLE_BALLE_DIMINUE;
					break;
			        case 8:
					this._nomFichier = "BonusRM";
					this._typeBonus = type.BONUS_MITRAILLETTE;
					break;
        			case 9:
					this._nomFichier = "BonusV";
					this._typeBonus = type.BONUS_VIE_SUPPLEMENTAIRE;
					break;
				case 10:
					this._nomFichier = "BonusJI";
					this._typeBonus = type.BONUS_BARRE_INVINCIBILITE;
					break;
				case 11:
					this._nomFichier = "BonusI";
					this._typeBonus = type.BONUS_BALLE_INVINCIBLE;
					break;
				// The special kinds show their score and use their own sizes; the champagne keeps
				// the default fall speed of 2.
				case 12:
					this._nomFichier = "Champagne";
					this._typeBonus = type.BONUS_HIC;
					this._tailleX = 18;
					this._tailleY = 60;
					this._score = 100000;
					this._afficherScore = true;
					break;
				// Each fruit pairs a score with a fall speed, for example 200000 points at speed 5
				// for the cherries against 30000 at speed 2.4 for the pineapple.
				case 13:
					this._nomFichier = "Ananas";
					this._score = 30000;
					this._tailleX = 27;
					this._tailleY = 60;
					this._vy = 2.4f;
					this._typeBonus = type.BONUS_FRUIT_ANANAS;
					this._afficherScore = true;
					break;
				case 14:
					this._nomFichier = "Banane";
					this._score = 70000;
					this._tailleX = 32;
					this._tailleY = 43;
					this._vy = 3.4f;
					this._typeBonus = type.BONUS_FRUIT_BANANE;
					this._afficherScore = true;
					break;
				case 15:
					this._nomFichier = "Cerises";
					this._score = 200000;
					this._tailleX = 40;
					this._tailleY = 39;
					this._typeBonus = type.BONUS_FRUIT_CERISES;
					this._vy = 5.0f;
					this._afficherScore = true;
					break;
				case 16:
					this._nomFichier = "Citron";
					this._score = 50000;
					this._tailleX = 40;
					this._tailleY = 34;
					this._vy = 2.6f;
					this._typeBonus = type.BONUS_FRUIT_CITRON;
					this._afficherScore = true;
					break;
				case 17:
					this._nomFichier = "Fraise";
					this._score = 60000;
					this._tailleX = 32;
					this._tailleY = 43;
					this._vy = 3.2f;
					this._typeBonus = type.BONUS_FRUIT_FRAISE;
					this._afficherScore = true;
					break;
				case 18:
					this._nomFichier = "Framboise";
					this._score = 90000;
					this._tailleX = 32;
					this._tailleY = 43;
					this._vy = 3.6f;
					this._typeBonus = type.BONUS_FRUIT_FRAMBOISE;
					this._afficherScore = true;
					break;
				case 19:
					this._nomFichier = "Kiwi";
					this._score = 40000;
					this._tailleX = 40;
					this._tailleY = 42;
					this._vy = 2.4f;
					this._typeBonus = type.BONUS_FRUIT_KIWI;
					this._afficherScore = true;
					break;
				case 20:
					this._nomFichier = "Pomme";
					this._score = 120000;
					this._tailleX = 40;
					this._tailleY = 39;
					this._vy = 4.0f;
					this._typeBonus = type.BONUS_FRUIT_POMME;
					this._afficherScore = true;
					break;
        		}
			// Treats x as the left edge of a cell TAILLE_BRIQUE_X wide and shifts the pickup to
			// the cell's centre using its final width; integer division drops any odd half pixel.
			this._x = this._x + (Grille.TAILLE_BRIQUE_X - this._tailleX) / 2;
		}
		#endregion

		#region Méthodes

		/// <summary>
		/// Charge la texture du bonus
		/// </summary>
		/// <param name="device">Objet Device sur lequel créer la texture</param>
		public void ChargerTexture(Device device)
		{
			// The resource bitmap is saved as BMP into memory and the stream is rewound so
			// TextureLoader reads from the start; the texture is scaled to this bonus's size.
			this._stream = new MemoryStream();

			((Bitmap) this._rm.GetObject(this._nomFichier)).Save(this._stream, ImageFormat.Bmp);

			this._stream.Position = 0;
			this._texture = TextureLoader.FromStream(device, this._stream, this._tailleX, this._tailleY, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, unchecked((int) 0xFF000000));
	    }

		/// <summary>
		/// Dessine le bonus
		/// </summary>
		/// <param name="s">Objet Sprite</param>
		public void Dessiner(Sprite s)
		{
			// The float position is truncated to whole pixels for drawing.
			s.Draw2D(this._texture, new Point(0, 0), 0.0f, new Point((int)this._x, (int)this._y), Color.White);
		}

		/// <summary>
		/// Calcule la position du bonus
		/// </summary>
		public void CalculerPosition(float coefFramerate)
		{
			// Only the vertical position changes; coefFramerate scales the step, so speed 2 at a
			// coefficient of 1.5 moves 3 pixels.
			this._y += this._vy * coefFramerate;
		}

		/// <summary>
		/// Teste si le bonus a dépassé la limite verticale
		/// </summary>
		/// <returns>true => le bonus est toujours là</returns>
		public bool TesterLimites(int height)
		{
			// Returns false only once the top edge is below height, so the pickup has fully left a
			// screen of that height.
			if (this._y > height)
				return false;
			return true;
		}

		/// <summary>
		/// Teste les collisions entre le bonus et la raquette
		/// </summary>
		/// <param name="x">Position X de la raquette</param>
		/// <param name="y">Position Y de la raquette</param>
		/// <param name="tailleX">Taille X de la raquette</param>
		/// <param name="tailleY">Taille Y de la raquette</param>
		/// <returns>true => collision entre la raquette et le bonus</returns>
		public bool TesterCollisionRaquette(int x, int y, int tailleX, int tailleY)
		{
			// Strict overlap test of the two rectangles: shapes that only share an edge do not
			// count as a hit.
			if (x + tailleX > this._x && x < this._x + this._tailleX
				&& y + tailleY > this._y && y < this._y + this._tailleY)
			{
				return true;
			}
			return false;
		}
		#endregion
		
		#region Accesseurs

		/// <summary>
		/// Points que donne le bonus
		/// </summary>
		public int score
		{
			get { return this._score; }
		}

		/// <summary>
		/// Position X du bonus
		/// </summary>
		public int x
		{
			// The getter truncates toward zero, while the setter stores the whole value as a
			// float.
			get { return (int)this._x; }
			set { this._x = value; }
		}

		/// <summary>
		/// Position Y du bonus
		/// </summary>
		public int y
		{
			get { return (int)this._y; }
			set { this._y = value; }
		}

		/// <summary>
		/// Taille X du bonus
		/// </summary>
		public int tailleX
		{
			get { return this._tailleX; }
			set { this._tailleX = value; }
		}

		/// <summary>
		/// Taille Y du bonus
		/// </summary>
		public int tailleY
		{
			get { return this._tailleY; }
			set { this._tailleY = value; }
		}

		/// <summary>
		/// Type de bonus
		/// </summary>
		public type typeBonus
		{
			get { return this._typeBonus; }
			set { this._typeBonus = value; }
		}

		/// <summary>
		/// Si le jeu doit afficher son score
		/// </summary>
		public bool afficherScore
		{
			// True for kinds 12 to 20, set in the constructor alongside their larger scores.
			get { return this._afficherScore; }
		}
		#endregion
	}
}
