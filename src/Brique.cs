/*
 * Models one breakable brick: where it sits, its size, how many more ball hits it takes, and
 * whether it is still drawn. The constructor sets the hit count from the brick type.
 * ChargerTexture must run with a device before Dessiner can draw anything. Toucher lowers the hit
 * count. PeutDonnerBonus and RenvoyerScore then read that count to decide whether the hit gives a
 * bonus and how many points it is worth.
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
	///<summary>
	/// Brique cassable
	///</summary>
	public class Brique
	{
		///<summary>Type énuméré pour le choix des types de Briques</summary>
		public enum typeBrique
		{
			standardViolet,
			standardBleu,
			standardJaune,
			standardRouge,
			standardVert,
			troisCoups,
			indestructible
		}

		/// <summary>
		/// Points for destroying a brick are separate from points for a hit that leaves it
		/// standing; only the three-hit and indestructible types have the second kind.
		/// </summary>
		const int	_SCORE_BRIQUE_STANDARD = 500;
		const int	_SCORE_TOUCHE_BRIQUE_3COUPS = 200;
		const int	_SCORE_TOUCHE_BRIQUE_INDESTRUCTIBLE = 20;
		const int	_SCORE_BRIQUE_3COUPS = 1000;
		const int	_SCORE_BRIQUE_INDESTRUCTIBLE = 4000;

		/// <summary>
		/// Despite the type name, an indestructible brick is deactivated after this many normal
		/// hits, and at once by an invincible ball.
		/// </summary>
		const int	_NB_CHOCS_INDESTRUCTIBLE = 20;


		// DATAS
		private MemoryStream			_stream;
		private ResourceManager			_rm;

		private int						_tailleX, _tailleY;
		private int						_x, _y;

		private Texture					_texture;
		/// <summary>
		/// Counts down on each hit; zero means destroyed, and the scoring and bonus methods test
		/// for exactly zero.
		/// </summary>
		private int						_nbChoc = 1;	// Nombre de chocs de balles avant destruction
		private bool					_isActive = true;

		private Random					_random;

		typeBrique						_typeBrique;

		public Brique(int x, int y, int tailleX, int tailleY, typeBrique type, ResourceManager rm)
		{
            _rm = rm;
			_x = x;
			_y = y;
			_tailleX = tailleX;
			_tailleY = tailleY;
			_random = new Random();

			_typeBrique = type;

			// An unlisted type falls to default and keeps the field's initial single hit.
			switch(type)
			{
				default :
					break;
				case typeBrique.standardVert :
				case typeBrique.standardBleu :
				case typeBrique.standardJaune :
				case typeBrique.standardRouge :
				case typeBrique.standardViolet :
					_nbChoc = 1;
					break;
				case typeBrique.troisCoups :
					_nbChoc = 3;
					break;
				case typeBrique.indestructible :
					_nbChoc = _NB_CHOCS_INDESTRUCTIBLE;
					break;
			}
		}

		public void ChargerTexture(Device device)
		{
			// A fresh stream is built on every call, so calling this again after a device reset
			// reloads the texture cleanly.
			_stream = new MemoryStream();

			switch(_typeBrique)
			{
				case typeBrique.standardViolet :
                    using (Bitmap image = (Bitmap)_rm.GetObject("Brique1")) image.Save(_stream, ImageFormat.Bmp);
					break;
				case typeBrique.standardBleu :
                    using (Bitmap image = (Bitmap)_rm.GetObject("Brique2")) image.Save(_stream, ImageFormat.Bmp);
					break;
				case typeBrique.standardJaune :
                    using (Bitmap image = (Bitmap)_rm.GetObject("Brique3")) image.Save(_stream, ImageFormat.Bmp);
					break;
				case typeBrique.standardRouge :
                    using (Bitmap image = (Bitmap)_rm.GetObject("Brique4")) image.Save(_stream, ImageFormat.Bmp);
					break;
				case typeBrique.standardVert :
                    using (Bitmap image = (Bitmap)_rm.GetObject("Brique5")) image.Save(_stream, ImageFormat.Bmp);
					break;
				case typeBrique.troisCoups :
                    using (Bitmap image = (Bitmap)_rm.GetObject("Brique6")) image.Save(_stream, ImageFormat.Bmp);
					break;
				case typeBrique.indestructible :
                    using (Bitmap image = (Bitmap)_rm.GetObject("Brique9")) image.Save(_stream, ImageFormat.Bmp);
					break;
			}
			// Saving leaves the stream at its end; without this rewind the loader would start
			// reading past the bitmap data.
			_stream.Position =  0;
			// The texture is scaled to the brick's size, with one mip level, the managed pool and
			// point filtering; the last argument is the colour key, whose texels become
			// transparent.
			_texture = TextureLoader.FromStream(device, _stream, _tailleX, _tailleY, 1, Usage.None, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, unchecked((int)0xFF000000));
		}

		public void Dessiner(Sprite s)
		{
			if(_isActive)
			{
				s.Draw2D(_texture, new Point(0, 0), 0, new Point(_x, _y), Color.White);
			}
		}

		/// <summary>
		/// With an invincible ball any type, indestructible included, drops to zero at once.
		/// Otherwise a three-hit brick goes 3, 2, 1, 0 and turns inactive on the third hit.
		/// </summary>
		public void Toucher(bool balleInvincible)
		{
			if(balleInvincible)
			{
				_nbChoc = 0;
			}
			else
			{
				// Keeps the count from going below zero if an already destroyed brick is hit
				// again, so later checks against zero still hold.
				if(_nbChoc > 0)
				{
					_nbChoc--;
				}
			}

			if(_nbChoc == 0)
			{
				_isActive = false;
			}
		}

		public bool PeutDonnerBonus()
		{
			// Ne donne de bonus que si on la détruit
			if(_typeBrique != typeBrique.indestructible && _nbChoc == 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Meant to be read after Toucher. A three-hit brick gives 200, 200, then 1000 when
		/// destroyed; a standard brick gives 500, since its only hit destroys it; any other case
		/// returns 0.
		/// </summary>
		public int RenvoyerScore()
		{
			int score = 0;

			if(_nbChoc == 0)
			{
				switch(_typeBrique)
				{
					case typeBrique.standardBleu :
					case typeBrique.standardJaune :
					case typeBrique.standardRouge :
					case typeBrique.standardVert :
					case typeBrique.standardViolet :
						score = _SCORE_BRIQUE_STANDARD;
						break;
					case typeBrique.troisCoups :
						score = _SCORE_BRIQUE_3COUPS;
						break;
					case typeBrique.indestructible :
						score = _SCORE_BRIQUE_INDESTRUCTIBLE;
						break;
				}
			}
			else
			{
				switch(_typeBrique)
				{
					case typeBrique.troisCoups :
						score = _SCORE_TOUCHE_BRIQUE_3COUPS;
						break;
					case typeBrique.indestructible :
						score = _SCORE_TOUCHE_BRIQUE_INDESTRUCTIBLE;
						break;
				}
			}
			return score;
		}

		// Propriétés
		public int x
		{
			get { return _x;}
			set { _x = value;}
		}
		public int y
		{
			get { return _y;}
			set { _y = value;}
		}
		public int tailleX
		{
			get { return _tailleX;}
			set { _tailleX = value;}
		}
		public int tailleY
		{
			get { return _tailleY;}
			set { _tailleY = value;}
		}
		public bool isActive
		{
			get { return _isActive;}
			set { _isActive = value;}
		}
		/// <summary>
		/// Setting the type changes neither the remaining hit count nor the texture; the texture
		/// only changes on the next ChargerTexture call.
		/// </summary>
		public typeBrique typeDeBrique
		{
			get { return _typeBrique;}
			set { _typeBrique = value;}
		}
	}
}
