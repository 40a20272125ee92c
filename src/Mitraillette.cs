/*
 * Keeps two copies of one gun image on a paddle's two ends and draws both only while active. The
 * constructor and Deplacer put the left gun at the paddle's x and the right gun so that its right
 * edge meets the paddle's right edge. ChargerTexture must run before Dessiner can draw anything.
 */
using Microsoft.DirectX.Direct3D;
using System.IO;
using System.Drawing;
using System.Resources;
using System.Drawing.Imaging;


namespace JalviLia
{
    /// <summary>
    /// Cette classe gère la mitraillette apparaissant en cas
    /// de bonus collecté par le joueur
    /// </summary>
    public class Mitraillette
    {

        #region constantes
        const int _TAILLE_INITIALE_X = 40;
        const int _TAILLE_INITIALE_Y = 20;
        #endregion

        #region variables d'état
        Texture _texture;
        MemoryStream _stream;
        ResourceManager _rm;
        int _x1, _y1;
        int _x2, _y2;
        /// <summary>
        /// The texture is created at this size when ChargerTexture runs. Both gun positions are
        /// also worked out from _tailleX.
        /// </summary>
        int _tailleX = _TAILLE_INITIALE_X, _tailleY = _TAILLE_INITIALE_Y;
        bool _isActive; 
        #endregion

        #region propriétés
        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public int x1
        {
            get { return _x1; }
            set { _x1 = value; }
        }
        public int y1
        {
            get { return _y1; }
            set { _y1 = value; }
        }

        public int x2
        {
            get { return _x2; }
            set { _x2 = value; }
        }
        public int y2
        {
            get { return _y2; }
            set { _y2 = value; }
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

        public Mitraillette(int raquetteX, int raquetteY, int tailleRaquetteX,ResourceManager rm)
        {
            this._rm = rm;
            this._x1 = raquetteX;
            // Both guns sit half their height above the paddle's y: with raquetteY 550 and height
            // 20, y1 and y2 are 540.
            this._y1 = raquetteY - _tailleY / 2;
            // With raquetteX 100, paddle width 120 and gun width 40, x2 is 180, so the right gun
            // spans 180 to 220 and ends where the paddle ends.
            this._x2 = raquetteX +(tailleRaquetteX - _tailleX);
            this._y2 = raquetteY -_tailleY / 2;
            this._isActive = false;
        }

        #region fonctions usuelles publiques
        public void ChargerTexture(Microsoft.DirectX.Direct3D.Device device)
        {
           
            _stream = new MemoryStream();
            ((Bitmap)_rm.GetObject("Mitraillette")).Save(_stream, ImageFormat.Bmp);
            _stream.Position = 0;
            // Black is the colour key, so black pixels load as transparent.
            _texture = TextureLoader.FromStream(device, _stream, this._tailleX, this._tailleY,
                1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Linear, Filter.Linear, Color.Black.ToArgb());

        }

        public void Dessiner(Microsoft.DirectX.Direct3D.Sprite s)
        {
            if (_isActive)
            {
                s.Draw2D(_texture, new Point(0, 0), 0, new Point(_x1, _y1), Color.White);
                s.Draw2D(_texture, new Point(0, 0), 0, new Point(_x2, _y2), Color.White);
            }
        }

        /// <summary>
        /// on déplace la mitraillette en fonction de la raquette
        /// </summary>
        /// <param name="raquetteX">position x de la raquette</param>
        /// <param name="tailleRaquetteX">taille x de la raquette</param>
        public void Deplacer(int raquetteX, int tailleRaquetteX)
        {
            // Only x changes here; y1 and y2 keep their constructor values, so the guns follow the
            // paddle sideways only.
            this._x1 = raquetteX;
            this._x2 = raquetteX + (tailleRaquetteX - _tailleX);
        } 
        #endregion
    }
}
