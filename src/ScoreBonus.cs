/*
 * Floating bonus label that shows a score in thousands at a point and drifts upward until a fixed
 * display time runs out. The constructor starts the timer, and ChargerTexture must receive a
 * device before Dessiner can draw. The caller moves the label each frame with CalculerPosition and
 * polls TesterDelaiDepasse to know when to remove it.
 */
using System;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace JalviLia
{
	class ScoreBonus
	{
        #region CONSTANTES
        private const int _DUREE_AFFICHAGE = 2; // en secondes
        private const float _VITESSE_SCORE = 2.0F; // en pixels
		#endregion
		#region MEMBRES PRIVES
        private Device _device;
        private System.Drawing.Font _winFont;
        private Microsoft.DirectX.Direct3D.Font _d3DFont;
        private int _lastTick;
		private int _score;
		private int _x;
		private float _y;
		private Jeu _jeu;
		private bool _estAffiche;
		#endregion	
		#region CONSTRUCTEURS
		public ScoreBonus(Jeu jeu, int score, int x, int y)
		{
			_jeu = jeu;
			_x = x;
			_y = y;
			_score = score;
			_device = jeu.device;
			_winFont = new System.Drawing.Font(FontFamily.GenericSerif, 15);
			InitialiserCompteARebours();
			_estAffiche = true;
		}
		#endregion	
		#region METHODES
		public void ChargerTexture(Device device)
		{
			_device = device;
			_d3DFont = new Microsoft.DirectX.Direct3D.Font(_device, _winFont);
		}
		
		public void Dessiner(Sprite s)
		{
			// Integer division truncates: 2500 shows "2K", and anything below 1000 shows "0K".
			_d3DFont.DrawText(s, (_score/1000).ToString()+"K", 
				new Rectangle(_x, (int)_y, 80, 20),DrawTextFormat.WordBreak, Color.White);
		}

        public void CalculerPosition(float coefFramerate)
        {
            // Scaled by the frame-rate coefficient; at coefficient 1 the label rises 2 pixels per
            // call.
            _y -= _VITESSE_SCORE*coefFramerate;
        }
		
        public void InitialiserCompteARebours()
        {
        	_lastTick = Environment.TickCount;
        }

        public bool TesterDelaiDepasse()
        {
        	int nowTick = Environment.TickCount;
            // True once at least 2000 milliseconds of Environment.TickCount have passed since the
            // last InitialiserCompteARebours call.
            if (nowTick - _lastTick >= _DUREE_AFFICHAGE*1000) return(true);
            else return(false);
        }
        #endregion
		#region PROPRIETES
        public bool estAffiche
        {
        	get {return(_estAffiche);}
        }
        #endregion
	}
}
