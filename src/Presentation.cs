/*
 * Plays the opening sequence as a state machine in _mode, and each Dessiner call moves it forward.
 * Each call first lets TesterChangementMode switch to the next mode, either on a timer started by
 * InitialiserCompteARebours or once a moving item reaches its stop. CalculerPositions then moves
 * the items of that mode, and the background and those items are drawn. The order is a pause,
 * EvveDor sliding down, Présente sliding up, a pause, the title image sliding in from the right, a
 * pause, a run of flash images, a pause, a bouncing ball, then FIN, where the ball keeps bouncing
 * under a click prompt. ChargerTexture must run before the first Dessiner, since it builds every
 * texture and Direct3D font.
 */
using System;
using System.Resources;
using System.Drawing;
using Microsoft.DirectX.Direct3D;
using System.IO;
using System.Drawing.Imaging;
using Font = System.Drawing.Font;

namespace JalviLia
{
    /// <summary>
    /// la classe qui gère la présentation des messages de début de jeu 
    /// </summary>
    public class Presentation
    {

        #region constantes
        private const string _EVVEDOR = "EvveDor";
        private const string _PRESENTE = "Présente";
        private const string _CLIC = "Clic pour continuer";
        /// <summary>
        /// Flash images are the resources Presentation1 to Presentation42. _textureFlash has one
        /// extra slot so these numbers serve as indices, and index 0 stays empty.
        /// </summary>
        private const int _NB_IMAGES_PRESENTATION = 42;
        /// <summary>
        /// EvveDor slides down until its top reaches y 150.
        /// </summary>
        private const int _MAX_YTIFRED = 150;
        /// <summary>
        /// Présente slides up until y 300.
        /// </summary>
        private const int _MAX_YPRESENTE = 300;
        /// <summary>
        /// Side of the ball in pixels; CalculerPositions also uses it as the margin for bounces off
        /// the bottom and right edges.
        /// </summary>
        private const int _TAILLE_BALLE = 40;
        /// <summary>
        /// Added to the vertical speed on every call in BALLE and FIN, without scaling by
        /// coefFramerate.
        /// </summary>
        private const float _GRAVITE = 0.4f;
        /// <summary>
        /// Share of vertical speed kept after a floor bounce: a downward speed of 10 becomes -8.5.
        /// </summary>
        private const float _AMORTISSEMENT = 0.85f;
        /// <summary>
        /// Pause lengths in seconds; TesterDelaiDepasse turns them into milliseconds.
        /// </summary>
        private const int _DUREE_RIEN = 2;
        private const int _DUREE_RIEN2 = 2;
        private const int _DUREE_RIEN3 = 1;
        private const int _DUREE_RIEN4 = 1;
        private const int _DUREE_BALLE = 10; 
        #endregion

        #region variables d'état
        //les variables contenant les fonts pour la présentation
        ResourceManager _rm;
        Font _font1, _font2, _font3, _font4;
        /// <summary>
        /// Built from the GDI fonts in ChargerTexture; Dessiner draws all text through these.
        /// </summary>
        Microsoft.DirectX.Direct3D.Font _d3DFont1,_d3DFont2,_d3DFont3,_d3DFont4;
        //le jeu en cours
        Jeu _jeu;
        //stockage de la largeur et hauteur de la fenêtre de jeu
        int _width, _height;
        //variable d'état de la class
        modeSeconde _mode;
        /// <summary>
        /// TickCount at the last InitialiserCompteARebours; each timed mode measures from it.
        /// </summary>
        int _lastTick;
        /// <summary>
        /// Counts Dessiner calls in JALVILIA_FLASH; every third one advances _numeroImage.
        /// </summary>
        int _numeroPassage;
        /// <summary>
        /// The image drawn is _textureFlash[_numeroImage - 1], so the start value 2 shows image 1
        /// first.
        /// </summary>
        int _numeroImage;
        MemoryStream _stream;
        Microsoft.DirectX.Direct3D.Texture _textureBalle;
        Microsoft.DirectX.Direct3D.Texture _textureImage;
        Microsoft.DirectX.Direct3D.Texture _textureJalviLia;
        Microsoft.DirectX.Direct3D.Texture[] _textureFlash;
        /// <summary>
        /// Start positions are off-screen: EvveDor above the top, Présente below a 600-pixel
        /// screen, the title image beyond x 800.
        /// </summary>
        int _xEvvedor, _yEvvedor = -200;
        int _xPresente, _yPresente = 600;
        int _xJalviLia = 800, _yJalviLia;
        /// <summary>
        /// The ball starts 207 pixels right of the title image and moves with it, so a slide of
        /// exactly 800 leaves it at x 207. _vitesseY starts at 0, so the ball first drops under
        /// gravity.
        /// </summary>
        int _xBalle = 1007, _yBalle = 156; float _vitesseY ;
        float _vitesseX = 6f;
        float _oldxBalle, _oldyBalle;
        #endregion

        #region enumérations
        public enum modeSeconde
        {
            INITIAL,
            RIEN,
            EVVEDOR,
            PRESENTE,
            RIEN2,
            JALVILIA_ARRIVE,
            RIEN3,
            JALVILIA_FLASH,
            RIEN4,
            BALLE,
            FIN
        } 
        #endregion

        #region constructeur
        public Presentation(Jeu jeu)
        {
            _jeu = jeu;
            this._rm = jeu.rm;
            _mode = modeSeconde.INITIAL;
            _width = jeu.width;
            _height = jeu.height;
            _font1 = new Font(FontFamily.GenericSerif, 50f);
            _font2 = new Font(FontFamily.GenericSerif, 100f);
            _font3 = new Font(FontFamily.GenericSerif, 150f);
            _font4 = new Font(FontFamily.GenericSerif, 30f);
            // Length 43: slots 1 to 42 are filled by ChargerTexture.
            _textureFlash = new Microsoft.DirectX.Direct3D.Texture[_NB_IMAGES_PRESENTATION + 1];
            _numeroImage = 2;
            _numeroPassage = 0;
        } 
        #endregion

        #region fonctions usuelles publiques
        /// <summary>
        /// charge les images de la presentation une fois pour toutes
        /// </summary>
        /// <param name="device">le device Directx du jeu</param>
        public void ChargerTexture(Microsoft.DirectX.Direct3D.Device device)
        {

            _stream = new MemoryStream();
            // One MemoryStream serves every image. It is rewound before each Save so the image is
            // written from the start, and again before each load so TextureLoader reads from the
            // start.
            using (Bitmap image = (Bitmap)_rm.GetObject("Balle")) image.Save(_stream, ImageFormat.Bmp);
            _stream.Position = 0;
            _textureBalle = TextureLoader.FromStream(device, _stream, _TAILLE_BALLE, _TAILLE_BALLE,
                1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Linear, Filter.Linear, Color.Black.ToArgb());

            _stream.Position = 0;
            using (Bitmap image = (Bitmap)_rm.GetObject("Fond2")) image.Save(_stream, ImageFormat.Jpeg);
            _stream.Position = 0;
            _textureImage = TextureLoader.FromStream(device, _stream, 800, 600,
                1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Linear, Filter.Linear, Color.Black.ToArgb());

            _stream.Position = 0;
            using (Bitmap image = (Bitmap)_rm.GetObject("JalviLia")) image.Save(_stream, ImageFormat.Png);
            _stream.Position = 0;
            _textureJalviLia = TextureLoader.FromStream(device, _stream, 800, 600,
                1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Linear, Filter.Linear, Color.Black.ToArgb());

            // Loads Presentation1 to Presentation42 into slots 1 to 42.
            for (int i = 1; i <= _NB_IMAGES_PRESENTATION; i++)
            {
                string ressource = "Presentation" + i.ToString();
                _stream.Position = 0;
                using (Bitmap image = (Bitmap)_rm.GetObject(ressource)) image.Save(_stream, ImageFormat.Jpeg);
                _stream.Position = 0;
                _textureFlash[i] = TextureLoader.FromStream(device, _stream, 800, 600,
                    1, 0, Format.A8R8G8B8, Pool.Managed, Filter.Linear, Filter.Linear, Color.Black.ToArgb());
            }

            _d3DFont1 = new Microsoft.DirectX.Direct3D.Font(device, _font1);
            _d3DFont2 = new Microsoft.DirectX.Direct3D.Font(device, _font2);
            _d3DFont3 = new Microsoft.DirectX.Direct3D.Font(device, _font3);
            _d3DFont4 = new Microsoft.DirectX.Direct3D.Font(device, _font4);
        }

        /// <summary>
        /// dessine le texte et la balle en fonction du mode en cours
        /// en utilisant la méthode DrawText de l'objet Font (objet Microsoft.DirectX.Direct3D.Font)
        /// </summary>
        /// <param name="s">l'objet sprite passé en paramètre</param>
        public void Dessiner(Microsoft.DirectX.Direct3D.Sprite s)
        {
            // The mode changes before positions are computed and drawing happens, so a frame
            // already moves and draws the items of a mode it has just entered. INITIAL becomes
            // RIEN here and is never drawn.
            TesterChangementMode();
            CalculerPositions();

            // Drawn in every mode; in RIEN nothing else shows.
            s.Draw2D(_textureImage, new Point(0, 0), 0, new Point(0, 0), Color.White);
            switch (_mode)
            {
                case modeSeconde.EVVEDOR:
                    _d3DFont2.DrawText(s, _EVVEDOR, new Rectangle(_xEvvedor, _yEvvedor, _width, 200), DrawTextFormat.Center | DrawTextFormat.WordBreak, Color.White);
                    break;
                case modeSeconde.PRESENTE:
                // During RIEN2 both texts stay in their final places.
                case modeSeconde.RIEN2:
                    _d3DFont2.DrawText(s, _EVVEDOR, new Rectangle(_xEvvedor, _yEvvedor, _width, 200), DrawTextFormat.Center | DrawTextFormat.WordBreak, Color.White);
                    _d3DFont1.DrawText(s, _PRESENTE, new Rectangle(_xPresente, _yPresente, _width, 300), DrawTextFormat.Center | DrawTextFormat.WordBreak, Color.White);
                    break;
                case modeSeconde.JALVILIA_ARRIVE:
                    s.Draw2D(_textureJalviLia, new Point(0, 0), 0, new Point(_xJalviLia, _yJalviLia), Color.White);
                    break;
                case modeSeconde.RIEN3:
                    s.Draw2D(_textureJalviLia, new Point(0, 0), 0, new Point(_xJalviLia, _yJalviLia), Color.White);
                    break;
                case modeSeconde.JALVILIA_FLASH:
                    // TesterChangementMode runs first, so the mode leaves JALVILIA_FLASH as soon
                    // as _numeroImage reaches 44. Index 43, past the end of the array, is
                    // therefore never read here.
                    s.Draw2D(_textureFlash[_numeroImage -1], new Point(0, 0), 0, new Point(_xJalviLia, _yJalviLia), Color.White);
                    // The image advances every third call; _numeroImage stops at 44, once image 42
                    // has been drawn.
                    this._numeroPassage++;
                    if (this._numeroPassage > 2)
                    {
                        this._numeroPassage = 0;
                        if (_numeroImage  <= _NB_IMAGES_PRESENTATION + 1)
                            this._numeroImage++;
                    }
                    break;
                // The ball appears at its position after the slide but only starts moving in
                // BALLE.
                case modeSeconde.RIEN4:
                    s.Draw2D(_textureJalviLia, new Point(0, 0), 0, new Point(_xJalviLia, _yJalviLia), Color.White);
                    s.Draw2D(_textureBalle, new Point(0, 0), 0, new Point(_xBalle, _yBalle), Color.White);
                    break;
                case modeSeconde.BALLE:
                    s.Draw2D(_textureJalviLia, new Point(0, 0), 0, new Point(_xJalviLia, _yJalviLia), Color.White);
                    s.Draw2D(_textureBalle, new Point(0, 0), 0, new Point(_xBalle, _yBalle), Color.White);
                    break;
                case modeSeconde.FIN:
                    s.Draw2D(_textureJalviLia, new Point(0, 0), 0, new Point(_xJalviLia, _yJalviLia), Color.White);
                    s.Draw2D(_textureBalle, new Point(0, 0), 0, new Point(_xBalle, _yBalle), Color.White);
                    // The prompt is centred across the window width, starting at y 420.
                    _d3DFont4.DrawText(s, _CLIC, new Rectangle(0, 420, _width, 300), DrawTextFormat.Center | DrawTextFormat.WordBreak, Color.White);
                    break;
            }
        }

        /// <summary>
        /// recalcule les positions en fonction du mode en cours
        /// </summary>
        public void CalculerPositions()
        {
            // Only EVVEDOR, PRESENTE, JALVILIA_ARRIVE, BALLE and FIN move anything; the other
            // modes keep their positions.
            switch (_mode)
            {
                case modeSeconde.EVVEDOR:
                    // The step is 4 times coefFramerate, truncated, and the test comes before the
                    // step. With coefFramerate 1 the text goes from -200 to 148, then to 152, and
                    // stops.
                    if (_yEvvedor < _MAX_YTIFRED)
                        _yEvvedor = _yEvvedor + (int)(4 * this._jeu.coefFramerate);
                    break;
                case modeSeconde.PRESENTE:
                    // With coefFramerate 1 the text rises from 600 to exactly 300 in 75 steps.
                    if (_yPresente > _MAX_YPRESENTE)
                        _yPresente = _yPresente - (int)(4 * this._jeu.coefFramerate);
                    break;
                case modeSeconde.JALVILIA_ARRIVE:
                    if (_xJalviLia > 0)
                    {
                        // The image and the ball move by the same truncated step and keep their
                        // 207-pixel gap. If the step overshoots below 0, TesterChangementMode
                        // resets the image to 0 but leaves the ball where it is.
                        _xJalviLia = _xJalviLia - (int)(8 * this._jeu.coefFramerate);
                        _xBalle = _xBalle - (int)(8 * this._jeu.coefFramerate);
                    }
                    break;
                case modeSeconde.BALLE:
                    this._oldxBalle = _xBalle;
                    this._oldyBalle = _yBalle;
                    // The position advances by speed times coefFramerate, then gravity is added to
                    // the speed.
                    this._xBalle = (int)(this._oldxBalle + _vitesseX * this._jeu.coefFramerate);
                    this._yBalle = (int)(this._oldyBalle + _vitesseY * this._jeu.coefFramerate);
                    this._vitesseY = _vitesseY + _GRAVITE  ;
                    // A bounce needs both a position below height - 40 and a downward speed, so a
                    // rising ball still below that line is not flipped again.
                    if (this._yBalle > _height - _TAILLE_BALLE && this._vitesseY > 0)
                    {
                        this._vitesseY = -this._vitesseY * _AMORTISSEMENT;
                        this._jeu.JouerSon("Boing");
                    }
                    // The horizontal speed flips once the ball passes either side; x is not pulled
                    // back inside.
                    if (this._xBalle > _width - _TAILLE_BALLE || this._xBalle < 0)
                        this._vitesseX = -this._vitesseX;
                    break;
                case modeSeconde.FIN:
                    // FIN repeats the BALLE motion so the ball keeps bouncing under the prompt.
                    this._oldxBalle = _xBalle;
                    this._oldyBalle = _yBalle;
                    this._xBalle = (int)(this._oldxBalle + _vitesseX * this._jeu.coefFramerate);
                    this._yBalle = (int)(this._oldyBalle + _vitesseY * this._jeu.coefFramerate);
                    this._vitesseY = _vitesseY + _GRAVITE  ;
                    if (this._yBalle > _height - _TAILLE_BALLE && this._vitesseY > 0)
                    {
                        this._vitesseY = -this._vitesseY * _AMORTISSEMENT;
                        this._jeu.JouerSon("Boing");
                    }
                    if (this._xBalle > _width - _TAILLE_BALLE || this._xBalle < 0)
                        this._vitesseX = -this._vitesseX;
                    break;
            }
        }
        /// <summary>
        /// initialisation du compte à rebours en enregistrant le nombre de millisecondes
        /// </summary>
        public void InitialiserCompteARebours()
        {
            // TickCount counts milliseconds since the system started.
            this._lastTick = System.Environment.TickCount;
        }

        /// <summary>
        /// calcule si la durée est dépassée
        /// </summary>
        /// <param name="duree">la durée à tester</param>
        /// <returns>retourne true si le temps en secondes est dépassé</returns>
        public bool TesterDelaiDepasse(int duree)
        {
            // duree is in seconds: for 2 the test passes once 2000 ms have passed since the last
            // InitialiserCompteARebours.
            if (System.Environment.TickCount - this._lastTick >= duree * 1000)
                return true;
            return false;
        }

        /// <summary>
        /// test si l'on doit passer au mode suivant
        /// </summary>
        public void TesterChangementMode()
        {
            switch (_mode)
            {
                // INITIAL lasts a single call: it starts the first timer and moves to RIEN at
                // once.
                case modeSeconde.INITIAL:
                    InitialiserCompteARebours();
                    _mode = modeSeconde.RIEN;
                    break;
                case modeSeconde.RIEN:
                    if (TesterDelaiDepasse(_DUREE_RIEN))
                    {
                        _mode = modeSeconde.EVVEDOR;
                        InitialiserCompteARebours();
                    }
                    break;
                case modeSeconde.EVVEDOR:
                    // The slide modes end on position rather than time, but they still restart the
                    // timer for the next mode.
                    if (_yEvvedor >= _MAX_YTIFRED)
                    {
                        _mode = modeSeconde.PRESENTE;
                        InitialiserCompteARebours();
                    }
                    break;
                case modeSeconde.PRESENTE:
                    if (_yPresente <= _MAX_YPRESENTE)
                    {
                        _mode = modeSeconde.RIEN2;
                        InitialiserCompteARebours();
                    }
                    break;
                case modeSeconde.RIEN2:
                    if (TesterDelaiDepasse(_DUREE_RIEN2))
                    {
                        _mode = modeSeconde.JALVILIA_ARRIVE;
                        InitialiserCompteARebours();
                    }
                    break;
                case modeSeconde.JALVILIA_ARRIVE:
                    if (_xJalviLia <= 0)
                    {
                        _xJalviLia = 0;
                        this._mode = modeSeconde.RIEN3;
                        InitialiserCompteARebours();
                    }
                    break;
                case modeSeconde.RIEN3:
                    if (TesterDelaiDepasse(_DUREE_RIEN3))
                    {
                        _mode = modeSeconde.JALVILIA_FLASH;
                        // The sound starts as the flash run begins.
                        _jeu.JouerSon("SabreLaser");
                        InitialiserCompteARebours();
                    }
                    break;
                case modeSeconde.JALVILIA_FLASH:
                    // This mode ends on an image count rather than time.
                    if (_numeroImage > _NB_IMAGES_PRESENTATION + 1)
                    {

                        _mode = modeSeconde.RIEN4;
                        InitialiserCompteARebours();
                    }
                    break;
                case modeSeconde.RIEN4:
                    if (TesterDelaiDepasse(_DUREE_RIEN4))
                    {
                        this._mode = modeSeconde.BALLE;
                        InitialiserCompteARebours();
                    }
                    break;
                case modeSeconde.BALLE:
                    // FIN has no case in this switch, so this method never leaves it.
                    if (TesterDelaiDepasse(_DUREE_BALLE))
                    {
                        this._mode = modeSeconde.FIN;
                        InitialiserCompteARebours();
                    }
                    break;
            }
        } 
        #endregion
    }
}
