/*
 * One machine-gun shot: it starts just above the gun, centred on it, and moves straight up each
 * frame while being tested against the brick grid. ChargerTexture must run before Dessiner.
 * TesterLimites reports when the shot reaches the top of the screen, and TesterCollisionBrique
 * hits every active brick the shot overlaps and keeps those bricks in tabBriquesTouchees for the
 * caller.
 */
using Microsoft.DirectX.Direct3D;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.IO;

namespace JalviLia
{
	public class TirMitraillette
	{
		private const int _TAILLE_INITIALE_X = 2;
		private const int _TAILLE_INITIALE_Y = 20;	
		private const float _VITESSE_INITIALE = -6;
		
		private MemoryStream _stream;
		private ResourceManager _rm;
		private int _tailleX = _TAILLE_INITIALE_X;
		private int _tailleY = _TAILLE_INITIALE_Y;
		private float _x;
		private float _y;
		private float _vy = _VITESSE_INITIALE;		
		private Texture _texture;
		private ArrayList _tabBriquesTouchees;

		
		public TirMitraillette(int mitrailletteX, int mitrailletteY, int tailleMitrailletteX, ResourceManager rm)
		{
			_rm = rm;
			// The shot's left edge sits at the gun's centre and its bottom touches the gun's top:
			// a gun at (100, 500) with width 60 gives a shot at (130, 480).
			_x = mitrailletteX + tailleMitrailletteX/2;
			_y = mitrailletteY - _TAILLE_INITIALE_Y;
			_tabBriquesTouchees = new ArrayList();
		}
		
		public void ChargerTexture(Device device)
		{
			_stream = new MemoryStream();
		 	// The using block disposes the bitmap once it has been written to the stream.
		 	using (Bitmap image = (Bitmap)_rm.GetObject("Tir")) image.Save(_stream,ImageFormat.Bmp); _stream.Position = 0;			

		    _texture = TextureLoader.FromStream(device, _stream, _tailleX, _tailleY, 1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Point, Filter.Point, Color.Black.ToArgb());		
		}
		
		public void Dessiner(Sprite s)
		{
			s.Draw2D(_texture, new Point(0, 0), 0, new Point((int)_x, (int)_y), Color.White);
		}
		
		public void CalculerPosition(float coefFramerate)
		{
			// The speed is negative, so y decreases: 6 pixels upward per call at coefficient 1.
			_y += _vy*coefFramerate;
		}
		
		public bool TesterLimites()
		{
			// False once the shot's top reaches y 0 or above the screen.
			if (_y <= 0) return(false);
			else return(true);
		}
		
		/// <summary>
		/// Axis-aligned box overlap against every active brick in one pass, so all overlapping
		/// bricks are hit, not just the first. The list is cleared on each call, so it holds only
		/// this call's hits.
		/// </summary>
		public bool TesterCollisionBrique(Grille grille)
		{
			bool flag = false;
			_tabBriquesTouchees.Clear();
			foreach(Brique b in grille.tabBriques)
			{
				if ((b.x+b.tailleX > _x) && (b.x < _x+_tailleX)
						&& (b.y+b.tailleY > _y) && (b.y < _y+_tailleY) && (b.isActive == true))
				{
					flag = true;
					b.Toucher(false);
					_tabBriquesTouchees.Add(b);
				}
			}
			return(flag);
		}
		
		public ArrayList tabBriquesTouchees
		{
			get {return(_tabBriquesTouchees);}
		}
	}
}
