/*
 * Builds the bricks of a playfield from a level grid and keeps them in one list that is drawn and
 * counted. Each numeric cell of the grid becomes a Brique at a fixed 50 by 20 pixel step from the
 * grid origin. The constructor loads level 1 and fills the list. ChargerLevel and LevelSuivant
 * clear the list, reload the grid and refill it, then load textures through the given device.
 * Textures must be loaded before Dessiner can draw the bricks, and RenvoyerNombreBriques reports
 * how many breakable bricks are still active.
 */
using System.Resources;
using Microsoft.DirectX.Direct3D;

namespace JalviLia
{
    public class Grille
    {
        #region Attributs
        /// <summary>
        /// These sizes are both the size given to every brick and the step between neighbouring
        /// cells, so bricks sit edge to edge with no gap.
        /// </summary>
        public const int TAILLE_BRIQUE_X = 50;
        public const int TAILLE_BRIQUE_Y = 20;
        private ResourceManager _rm;
        private System.Collections.ArrayList _tabBriques;
        private int _nby;
        private int _nbx;
        private int _xGrille;
        private int _yGrille;
        private Level _level;
        /// <summary>
        /// Grid of brick codes taken from the Level, indexed as [row, column]; it is read with rows
        /// up to nbLignes and columns up to nbColonnes.
        /// </summary>
        private int[,] _grilleEnCours;
        #endregion

        #region Propriétés
        public System.Collections.ArrayList tabBriques
        {
            get { return _tabBriques; }
        }
        #endregion

        #region Constructeur
        /// <summary>
        /// Builds the bricks of level 1 but loads no textures, so ChargerTexture must be called
        /// with a device before the first Dessiner.
        /// </summary>
        public Grille(int x, int y, ResourceManager rm)
        {
            _xGrille = x;
            _yGrille = y;
            _level = new Level();
            _rm = rm;
            _level.ChargerLevel(1);
            _grilleEnCours = _level.level;
            _tabBriques = new System.Collections.ArrayList();
            RemplirTabBriques(_rm);
        }
        #endregion

        #region Méthodes publiques
        /// <summary>
        /// Appends to the list without clearing it, so the caller must clear it first, as
        /// ChargerLevel does; otherwise the bricks would be doubled.
        /// </summary>
        public void RemplirTabBriques(ResourceManager rm)
        {
            _nbx = _level.nbColonnes;
            _nby = _level.nbLignes;
            int x = _xGrille;
            int y = _yGrille;
            for (int i = 0; i < _nby; i++)
            {
                // x moves one brick width per column; with an origin x of 100, column 3 lands at
                // 100 + 3 * 50 = 250.
                for (int j = 0; j < _nbx; j++, x += TAILLE_BRIQUE_X)
                {
                    // Codes 1 to 5 are the standard colours, 6 is the three-hit brick and 9 the
                    // indestructible one; any other value, such as 0, leaves that cell empty while
                    // x still advances.
                    switch (_grilleEnCours[i, j])
                    {
                        case 1:
                            _tabBriques.Add(new Brique(x, y, TAILLE_BRIQUE_X, TAILLE_BRIQUE_Y, Brique.typeBrique.standardViolet, rm));
                            break;
                        case 2:
                            _tabBriques.Add(new Brique(x, y, TAILLE_BRIQUE_X, TAILLE_BRIQUE_Y, Brique.typeBrique.standardBleu, rm));
                            break;
                        case 3:
                            _tabBriques.Add(new Brique(x, y, TAILLE_BRIQUE_X, TAILLE_BRIQUE_Y, Brique.typeBrique.standardJaune, rm));
                            break;
                        case 4:
                            _tabBriques.Add(new Brique(x, y, TAILLE_BRIQUE_X, TAILLE_BRIQUE_Y, Brique.typeBrique.standardRouge, rm));
                            break;
                        case 5:
                            _tabBriques.Add(new Brique(x, y, TAILLE_BRIQUE_X, TAILLE_BRIQUE_Y, Brique.typeBrique.standardVert, rm));
                            break;
                        case 6:
                            _tabBriques.Add(new Brique(x, y, TAILLE_BRIQUE_X, TAILLE_BRIQUE_Y, Brique.typeBrique.troisCoups, rm));
                            break;
                        case 9:
                            _tabBriques.Add(new Brique(x, y, TAILLE_BRIQUE_X, TAILLE_BRIQUE_Y, Brique.typeBrique.indestructible, rm));
                            break;
                    }
                }
                // Each row starts again at the grid's left edge and moves down one brick height,
                // so cell [2, 3] sits at (xGrille + 150, yGrille + 40).
                x = _xGrille;
                y += TAILLE_BRIQUE_Y;
            }
        }

        /// <summary>
        /// The order matters: bricks must exist before ChargerTexture, which only loads textures
        /// for bricks already in the list.
        /// </summary>
        public void ChargerLevel(int numLevel, Device device)
        {
            _tabBriques.Clear();
            _level.ChargerLevel(numLevel);
            _grilleEnCours = _level.level;
            RemplirTabBriques(_rm);
            ChargerTexture(device);
        }

        public void LevelSuivant(Device device)
        {
            // The next level is the loaded level number plus one; the code here sets no upper
            // bound, so it relies on Level for the last level.
            int numLevelSuivant = _level.numeroLevel + 1;
            ChargerLevel(numLevelSuivant, device);
        }

        public void ChargerTexture(Device d)
        {
            foreach (Brique brique in _tabBriques)
            {
                brique.ChargerTexture(d);
            }
        }

        public void Dessiner(Microsoft.DirectX.Direct3D.Sprite s)
        {
            foreach (Brique brique in _tabBriques)
            {
                brique.Dessiner(s);
            }
        }

        /// <summary>
        /// Counts only bricks that are still active and not indestructible, so a level made only of
        /// code 9 cells gives 0.
        /// </summary>
        public int RenvoyerNombreBriques()
        {
            int nbBriques = 0;
            foreach (Brique brique in _tabBriques)
            {
                if (brique.isActive && brique.typeDeBrique != Brique.typeBrique.indestructible)
                    nbBriques++;
            }
            return nbBriques;
        }

        public int RenvoyerNumeroLevel()
        {
            return _level.numeroLevel;
        }
        #endregion
    }
}
