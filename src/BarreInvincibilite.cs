/*
 * Keeps a time-limited bar along the bottom of the window that, while isActive is true,
 * Balle.CalculerPosition uses to bounce the ball back up instead of letting it fall. ActiverBarre
 * starts a millisecond countdown from Environment.TickCount, and each Dessiner call advances that
 * countdown through TesterDelaiDepasse, which swaps to the second image for the last two seconds
 * and then turns the bar off. ChargerTexture must run before the first Dessiner, since it stores
 * the device that the later reload uses.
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
	/// Barre qui renvoie la balle en bas de la fenetre
	/// </summary>
	public class BarreInvincibilite
	{
		#region Constantes
		/// <summary>
		/// Durations are in seconds and are multiplied by 1000 before being compared with TickCount
		/// differences in milliseconds.
		/// </summary>
		private const int _DUREE_BARRE		= 10;		// 10s
		private const int _DUREE_BARRE_EN_DISPARITION = 2;	// 2s
		#endregion

		#region Attributs
		private int _x;
		private int _y;
		private MemoryStream _stream;
		private ResourceManager _rm;
		private int _delai;
		private int _lastTick;
		private bool _isActive;
		private bool _enDisparition;
		private int _tailleX;
		private int _tailleY;
		private Texture _texture;
		private Device _device;
		#endregion

		#region Constructeurs
		/// <summary>
		/// The height argument comes before the width.
		/// </summary>
		public BarreInvincibilite(int barreX, int barreY, int tailleBarreY, int tailleBarreX, ResourceManager rm)
		{
			this._rm = rm;
			this._x = barreX;
			this._y = barreY;
			this._tailleX = tailleBarreX;
			this._tailleY = tailleBarreY;
			this._isActive = false;
			this._enDisparition = false;
		}
		#endregion

		#region Méthodes
		public void ChargerTexture(Device device)
		{
			this._stream = new MemoryStream();
			this._device = device;
			if (this._texture != null) this._texture.Dispose();

			// The image is chosen from _enDisparition, so a change to that flag shows only after a
			// reload.
			if (this._enDisparition){
				((Bitmap) this._rm.GetObject("BarreInvincibilite2")).Save(_stream, ImageFormat.Bmp);

				this._stream.Position = 0;
	        		this._texture = TextureLoader.FromStream(device, this._stream, this._tailleX, this._tailleY, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, unchecked((int) 0xFF000000));
			} else {
				((Bitmap) this._rm.GetObject("BarreInvincibilite")).Save(this._stream, ImageFormat.Bmp);

				this._stream.Position = 0;
				this._texture = TextureLoader.FromStream(device, this._stream, this._tailleX, this._tailleY, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, unchecked((int) 0xFF000000));
	    		}
		}

		public void Dessiner(Sprite s)
		{
			if (this._isActive)
			{
				// The countdown is checked only here, so the bar expires only while it is being
				// drawn.
				this.TesterDelaiDepasse(this._device);
				s.Draw2D(this._texture, new Point(0, 0), 0.0f, new Point(this._x, this._y), Color.White);
			}
		}

		/// <summary>
		/// Initialise le compte à rebours avant la fin du boost du bonus
		/// </summary>
		public void InitialiserCompteARebours(int delai)
		{
			this._lastTick = Environment.TickCount;
			this._delai = delai;
		}

		/// <summary>
		/// Teste si le temps est écoulé
		/// </summary>
		public void TesterDelaiDepasse(Device device)
		{
			if (this._isActive)
			{
				// Teste si la barre est sur le point de disparaitre
				if (!this._enDisparition && Environment.TickCount + _DUREE_BARRE_EN_DISPARITION * 1000 - this._lastTick >= this._delai)
				{
					// With a 10000 ms delay this triggers once 8000 ms have passed, and the flag
					// keeps the texture from being reloaded on every later frame.
					this._enDisparition = true;
					this.ChargerTexture(device);
				}

				// Teste si le temps est écoulé
				if (Environment.TickCount - this._lastTick >= this._delai)
				{
					this._enDisparition = false;
					this._isActive = false;
				}
			}
		}

		/// <summary>
		/// Active la barre invincibilite
		/// </summary>
		public void ActiverBarre()
		{
			// Calling this again while the bar is active restarts the full ten-second countdown.
			InitialiserCompteARebours(_DUREE_BARRE * 1000);
			this._enDisparition = false;
			this._isActive = true;
		}
		#endregion

		#region Accesseurs
		public bool isActive
		{
			get {return this._isActive;}
			set {this._isActive = value;}
		}
		public int tailleY
		{
			set {this._tailleY = value;}
			get {return this._tailleY;}
		}
		#endregion
	}
}
