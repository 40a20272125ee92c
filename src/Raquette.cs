/*
 * Holds the player's paddle: its position inside a window of width _fenetreX, its size, and a
 * texture scaled to that size. Deplacer centres the paddle on a pointer x and keeps it inside the
 * window. Agrandir and Diminuer change the width in 20-pixel steps between 40 and 240 and reload
 * the texture, because it is created at the current size.
 */
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;

namespace JalviLia
{
    /// <summary>
    /// Cette classe gère les propriétés et les méthodes de la raquette du joueur
    /// </summary>
    public class Raquette
    {

        #region constantes
        const int _TAILLE_INITIALE_X = 120;
        const int _TAILLE_INITIALE_Y = 25;
        const int _TAILLE_MINIMALE_X = 40;
        const int _TAILLE_MAXIMALE_X = 240;
        const int _TAILLE_VARIATION = 20; 
        #endregion

        #region variables d'état
        MemoryStream _stream;
        ResourceManager _rm;
        int _fenetreX, _fenetreY;
        int _x, _y;
        Texture _texture;
        int _tailleX = _TAILLE_INITIALE_X, _tailleY = _TAILLE_INITIALE_Y; 
        #endregion

        #region propriétés
        public int x
        {
            get { return _x; }
            set { _x = value; }
        }

        public int y
        {
            get { return _y; }
            set { _y = value; }
        }

        public int tailleX
        {
            get { return _tailleX; }
            set { _tailleX = value; }
        }
        public int tailleY
        {
            get { return _tailleY; }
            set { _tailleY = value; }
        } 
        #endregion

        #region constructeur
        public Raquette(int fenetreX, int fenetreY,ResourceManager rm)
        {
            this._rm = rm;
            this._fenetreX = fenetreX;
            this._fenetreY = fenetreY;
        } 
        
        #endregion

        #region fonctions usuelles publiques
        /// <summary>
        /// Resets both sizes, then rebuilds the texture at 120 by 25.
        /// </summary>
        public void TailleInitiale(Microsoft.DirectX.Direct3D.Device device)
        {
            this._tailleX = _TAILLE_INITIALE_X;
            this._tailleY = _TAILLE_INITIALE_Y;
            ChargerTexture(device);

        }
        public void ChargerTexture(Microsoft.DirectX.Direct3D.Device device)
        {
   
            _stream = new MemoryStream();
            using (Bitmap image = (Bitmap)_rm.GetObject("Raquette")) image.Save(_stream, ImageFormat.Bmp);
            _stream.Position = 0;
            // This method runs again on every size change, so the previous texture is disposed
            // before it is replaced.
            if (_texture != null) _texture.Dispose();
            _texture = TextureLoader.FromStream(device, _stream, _tailleX, _tailleY,
                1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Linear, Filter.Linear, Color.Black.ToArgb());

        }

        public void Dessiner(Microsoft.DirectX.Direct3D.Sprite s)
        {
            s.Draw2D(_texture, new Point(0, 0), 0, new Point(_x, _y), Color.White);
        }

        /// <summary>
        /// Sets the position as given, with no clamping.
        /// </summary>
        public void Positionner(int x, int y)
        {
            this._x = x;
            this._y = y;
        }

        public void Deplacer(int x)
        {
            // Centres on x, then clamps. With window 800, width 120 and x 790, _x becomes 730,
            // then 680 so the right edge sits at 800.
            this._x = x - _tailleX / 2;
           if (this._x < 0)
                this._x = 0;
            if (this._x + _tailleX > _fenetreX)
               this._x = _fenetreX - _tailleX;

        }

        public void Agrandir(Microsoft.DirectX.Direct3D.Device d)
        {
            // Growth happens only below 240: from 220 the width reaches 240 and stays there.
            if (this._tailleX < _TAILLE_MAXIMALE_X)
            {
                 this._tailleX += _TAILLE_VARIATION;
                // Moving left by 10 keeps the centre while the paddle grows 20. Near the left edge
                // it snaps to 0; past the right edge it is pushed back inside.
                if (this._x < 10)
                    this._x = 0;
                else if (this._x + _tailleX > _fenetreX)
                    this._x = _fenetreX - _tailleX;
                else
                    this._x -= 10;
                ChargerTexture(d);
            }
        }

        public void Diminuer(Microsoft.DirectX.Direct3D.Device d)
        {
             if (this._tailleX > _TAILLE_MINIMALE_X)
            {
                 this._tailleX -= _TAILLE_VARIATION;
                // Moving right by 10 keeps the centre as the paddle narrows by 20, so both edges
                // move inward.
                this._x += 10;
                ChargerTexture(d);
            }
        } 
        #endregion

    }
}
