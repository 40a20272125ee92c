using System;
using System.IO;

namespace JalviLia
{
    /// <summary>
    /// classe qui va gérer la lecture des fichiers de niveaux
    /// chaque niveau est identifié dans le fichier Level.txt par une ligne LEVELxx
    /// suivie des lignes de valeurs du niveau
    /// </summary>
    public class Level
    {

        #region constantes 
        private const int NBLIGNES = 20;
        private const int NBCOLONNES = 16;
        private const string _NOM_FICHIER_LEVEL = @"./Level.txt";
        private const string _LEVEL = "LEVEL";
        #endregion

        #region variables d'état
        StreamReader _fluxLecture;
        int[,] _level;
        int _numeroLevel;
        int _nbLignes;
        int _nbColonnes; 
        #endregion

        #region propriétés
        public int[,] level
        {
            get { return _level; }
        }

        public int numeroLevel
        {
            get { return _numeroLevel; }
        }

        public int nbLignes
        {
            get { return _nbLignes; }
        }

        public int nbColonnes
        {
            get { return _nbColonnes; }
        }
        #endregion

        public Level()
        {
        }

        #region fonctions usuelles publiques
        /// <summary>
        /// charge un fichier de level avec le numéro passé en paramètre
        /// </summary>
        /// <param name="numeroLevel">le numéro du level à charger</param>
        /// <returns>true si le level a été trouvé et lu, false sinon</returns>
        public bool ChargerLevel(int numeroLevel)
        {

            // The number is stored before the search, so it changes even when the level is not
            // found.
            this._numeroLevel = numeroLevel;
            // The header has no zero padding and must match a whole line exactly: level 5 is found
            // only under the line "LEVEL5", with the same case and no trailing spaces.
            string stringLevel = _LEVEL + _numeroLevel.ToString();
            bool res = false;

            try
            {
                OuvrirFichierLecture();
                // Peek returns -1 at end of file, which ends the search; the loop stops right
                // after the header, so the reader is left on the first value line.
                while (_fluxLecture.Peek() > 0 && !res)
                {
                    string uneLigne = _fluxLecture.ReadLine();
                    if (uneLigne.Equals(stringLevel))
                        res = true;
                }


                if (res) // le level a été trouvé
                {
                    char[] split = new char[] { ',' };
                    string[] tabValeurs;

                    // The grid is always 20 rows of 16 values, whatever the file holds after the
                    // header.
                    _nbLignes = NBLIGNES;
                    _nbColonnes = NBCOLONNES;

                    _level = new int[_nbLignes, _nbColonnes];


                    for (int i = 0; i < _nbLignes; i++)
                    {
                        // With a count of 16, any extra values stay in the last piece, and
                        // Int32.Parse then throws; a short line or a missing line also throws, and
                        // the method returns false.
                        tabValeurs = _fluxLecture.ReadLine().Split(split, _nbColonnes);
                        for (int j = 0; j < _nbColonnes; j++)
                            _level[i, j] = Int32.Parse(tabValeurs[j]);
                    }

                }
                FermerFichierLecture();
                
            }
            catch (Exception)
            {
                // _level may then be partly filled with the new values. The reader is closed so
                // the file is not left open; it is null only if the file never opened.
                if (_fluxLecture != null)
                    FermerFichierLecture();
                return false;
            }
            // When the header is absent, _level keeps the previous level's grid.
            return res;
        }

        /// <summary>
        /// ouvre le fichier de level en lecture
        /// </summary>
        public void OuvrirFichierLecture()
        {

                _fluxLecture = File.OpenText(_NOM_FICHIER_LEVEL);
           
        }

        /// <summary>
        /// ferme le fichier de level
        /// </summary>
        public void FermerFichierLecture()
        {
                _fluxLecture.Close();
           
        }


        #endregion

    }
}
