/*
 * Keeps the ten best scores in a fixed array sorted from highest to lowest, stores them in a
 * binary file, and draws them as a full-screen table. The file holds the ten name and score pairs
 * followed by the MD5 of those pairs alone. On reading, the pairs are written again to a temporary
 * file and hashed, and the result is compared with the stored hash. A mismatch or any read error
 * resets the table to default entries, which are then saved. EnregistrerScore inserts a new entry,
 * saves the file and switches the game to the high score mode. ChargerTexture must run before
 * Dessiner, because the fonts and background texture are created only there.
 */
using System;
using System.Text;
using System.Drawing;
using System.Resources;
using System.IO;
using System.Security.Cryptography;
using Microsoft.DirectX.Direct3D;

namespace JalviLia
{
    public class HighScores
    {
        #region Attributs
        // Attributs de classe
        private const int _NB_SCORES = 10;
        /// <summary>
        /// File layout: ten pairs of a length-prefixed string and a 32-bit integer, then the hash
        /// as a length-prefixed string.
        /// </summary>
        private const string _FILENAME = "./Scores.dat";
        /// <summary>
        /// Used only inside LireHighScores to rebuild the hashed part of the file, and deleted
        /// right after.
        /// </summary>
        private const string _FILENAME_TEMPO = "./ScoresTempo.dat";

        // Attributs d'instance 
        private Stream _fluxLecture;
        private Stream _fluxEcriture;
        private MemoryStream _stream;
        private ResourceManager _rm;
        private Texture _textureImage;
        private BinaryWriter _ecritureBinaire;
        private BinaryReader _lectureBinaire;
        private MD5CryptoServiceProvider _verificationMD5;
        private System.Drawing.Font _font1;
        private Microsoft.DirectX.Direct3D.Font _d3DFont1;
        private System.Drawing.Font _font2;
        private Microsoft.DirectX.Direct3D.Font _d3DFont2;
        private Joueur[] _joueurs;
        private Jeu _jeu;

        #endregion

        #region Constructeur
        /// <summary>
        /// Reads the score file at once, so the array is filled, from the file or with defaults,
        /// before any drawing or comparing.
        /// </summary>
        public HighScores(Jeu jeu)
        {
            _jeu = jeu;
            _rm = jeu.rm;
            _joueurs = new Joueur[_NB_SCORES];
            _font1 = new System.Drawing.Font(FontFamily.GenericMonospace, 40.0f);
            _font2 = new System.Drawing.Font(FontFamily.GenericSerif, 40.0f);
            _verificationMD5 = new MD5CryptoServiceProvider();
            LireHighScores();
        }
        #endregion

        #region Méthodes publiques
        /// <summary>
        /// The background bitmap resource is written to memory as JPEG so that TextureLoader can
        /// read it as an 800 by 600 texture.
        /// </summary>
        public void ChargerTexture(Device device)
        {
            _d3DFont1 = new Microsoft.DirectX.Direct3D.Font(device, _font1);
            _d3DFont2 = new Microsoft.DirectX.Direct3D.Font(device, _font2);
            _stream = new MemoryStream();
            _stream.Position = 0;
            ((System.Drawing.Bitmap)_rm.GetObject("Fond2")).Save(_stream, System.Drawing.Imaging.ImageFormat.Jpeg);
            // Save leaves the stream at its end, so it is rewound before loading, or the loader
            // would read nothing.
            _stream.Position = 0;
            // The last argument is a colour key: texels of exactly that colour are made
            // transparent when loaded.
            _textureImage = TextureLoader.FromStream(device, _stream, 800, 600, 1, Usage.None, Format.A8R8G8B8, Pool.Managed,
                                                    Filter.Point, Filter.Point, unchecked((int)0xFF000000));
        }

        public void Dessiner(Sprite s)
        {
            System.Drawing.Color couleur = Color.White;

            s.Draw2D(_textureImage, new Point(0, 0), 0.0f, new Point(0, 0), Color.White);
            // The title box spans the game width and is 200 pixels high, so it overlaps the top
            // rows of the table.
            _d3DFont2.DrawText(s, "MEILLEURS SCORES", new Rectangle(0, 0, _jeu.width, 200), DrawTextFormat.Center | DrawTextFormat.WordBreak, Color.White);
            for (int i = 0; i < _NB_SCORES; ++i)
            {
                // Colours repeat every four rows: rows 1, 5 and 9 are light blue, and rows 2, 6
                // and 10 are light green.
                int modulo = i % 4;
                switch (modulo)
                {
                    case 0:
                        couleur = Color.LightBlue;
                        break;
                    case 1:
                        couleur = Color.LightGreen;
                        break;
                    case 2:
                        couleur = Color.LightSalmon;
                        break;
                    case 3:
                        couleur = Color.LightYellow;
                        break;
                }
                // Each row is 50 pixels lower; row index 9 starts at y = 80 + 450 = 530, with the
                // name set 5 pixels lower than the rank, colon and score.
                _d3DFont2.DrawText(s, (i+1).ToString() + ".", new Rectangle(10, 80 + i * 50, 80, 100), DrawTextFormat.Right | DrawTextFormat.WordBreak, couleur);
                _d3DFont1.DrawText(s, _joueurs[i].nom, new Rectangle(110, 85+(i*50), 350, 100), DrawTextFormat.Center | DrawTextFormat.WordBreak, couleur);
                _d3DFont2.DrawText(s, ":", new Rectangle(490, 80 + i * 50, 40, 100), DrawTextFormat.Left | DrawTextFormat.WordBreak, couleur);
                _d3DFont2.DrawText(s, _joueurs[i].score.ToString(), new Rectangle(510, 80 + i * 50, 250, 100), DrawTextFormat.Right | DrawTextFormat.WordBreak, couleur);
            }
        }

        /// <summary>
        /// The hash check works by writing the ten pairs just read to the temporary file with the
        /// same writer code and hashing that file. It matches only if the stored pairs are exactly
        /// those the hash was computed from.
        /// </summary>
        public void LireHighScores()
        {
            try
            {
                OuvrirFichierLecture(_FILENAME);
                for (int i = 0; i < _NB_SCORES; ++i)
                {
                    String nom = LireNomJoueur();
                    int score = LireScoreJoueur();
                    _joueurs[i] = new Joueur(nom, score);
                }
                String md5 = LireMD5();
                FermerFichierLecture();

                OuvrirFichierEcriture(_FILENAME_TEMPO);
                for (int j = 0; j < _NB_SCORES; ++j)
                {
                    EcrireLigneScore(_joueurs[j]);
                }
                FermerFichierEcriture();

                String md5Verif = CalculerMD5Fichier(_FILENAME_TEMPO);
                File.Delete(_FILENAME_TEMPO);

                // On a mismatch the entries just read are thrown away and replaced by the
                // defaults, which are also saved.
                if (!md5.Equals(md5Verif))
                    InitialiserScores();

            }
            catch (System.Exception)
            {
                // Any failure while reading, such as a missing or truncated file, ends here, and
                // the table falls back to the defaults.
                if (_fluxLecture != null)
                    _fluxLecture.Close();
                InitialiserScores();
            }
        }

        /// <summary>
        /// Every slot gets the name JOUEUR with score 0, and the file is rewritten at once, so a
        /// later read passes the check.
        /// </summary>
        public void InitialiserScores()
        {
            for (int i = 0; i < _NB_SCORES; ++i)
            {
                _joueurs[i] = new Joueur("JOUEUR", 0);
            }
            EnregistrerHighScores();
        }

        /// <summary>
        /// The pairs are written twice: the first pass produces a file of pairs only, whose hash is
        /// then taken. The second pass rewrites the same pairs and appends that hash, so the hash
        /// covers exactly the bytes before it.
        /// </summary>
        public void EnregistrerHighScores()
        {
            //Enregistrement des meilleurs scores dans le fichier de scores
            OuvrirFichierEcriture(_FILENAME);
            for (int i = 0; i < _NB_SCORES; ++i)
            {
                EcrireLigneScore(_joueurs[i]);
            }
            FermerFichierEcriture();

            //Calcul de la clé MD5 de ce fichier
            String md5Fichier = CalculerMD5Fichier(_FILENAME);

            //Enregistrement final dans le fichier de scores de la clé MD5
            OuvrirFichierEcriture(_FILENAME);
            for (int i = 0; i < _NB_SCORES; ++i)
            {
                EcrireLigneScore(_joueurs[i]);
            }
            EcrireMD5(md5Fichier);
            FermerFichierEcriture();
        }

        /// <summary>
        /// Insertion sort of one entry: starting at the last slot, lower entries shift down one
        /// place while the new score is strictly greater than the entry above. The old last entry
        /// is lost.
        /// </summary>
        public void EnregistrerScore(String nom, int score)
        {
            Joueur joueur = new Joueur(nom, score);
            int i = _NB_SCORES - 1;
            // Example with scores 100, 90, ..., 10 and a new 55: 20, 30, 40 and 50 shift down, the
            // loop stops at 60, and 55 takes index 5. A tie stays below the equal existing score.
            // If the score is not above the last one, the loop does not run and the last slot is
            // still replaced.
            while ((i > 0) && (joueur.score > _joueurs[i - 1].score))
            {
                _joueurs[i] = _joueurs[i - 1];
                --i;
            }
            _joueurs[i] = joueur;
            EnregistrerHighScores();
            _jeu.ChangerMode(Jeu.mode.HIGHSCORES);
        }

        public void OuvrirFichierLecture(String nomFichier)
        {
            _fluxLecture = File.Open(nomFichier, FileMode.Open);
            _lectureBinaire = new BinaryReader(_fluxLecture);
        }

        /// <summary>
        /// Returns the MD5 of the whole file as lowercase hex, or an empty string if anything
        /// fails.
        /// </summary>
        public String CalculerMD5Fichier(String nomFichier)
        {
            String resultMD5 = "";
            try
            {
                FileInfo oFileInfo = new System.IO.FileInfo(nomFichier);
                long dwFileLength = oFileInfo.Length;
                MD5 md5Hash = MD5.Create();
                FileStream fichier = new FileStream(nomFichier, FileMode.Open);
                byte[] data = new byte[dwFileLength];
                // The whole file is read in one buffer sized from its length, so its length must
                // fit in an int.
                fichier.Read(data, 0, (int) dwFileLength);
                byte[] hash = md5Hash.ComputeHash(data);
                // Close the file.
                fichier.Close();

                // Create a new Stringbuilder to collect the bytes
                // and create a string.
                StringBuilder sBuilder = new StringBuilder();

                // Loop through each byte of the hashed data 
                // and format each one as a hexadecimal string.
                for (int i = 0; i < hash.Length; i++)
                {
                    // Two hex digits per byte, which gives 32 characters for the 16-byte MD5.
                    sBuilder.AppendFormat("{0:x2}", hash[i]);
                }
                resultMD5 = sBuilder.ToString();
            }
            catch (System.Exception)
            {
                resultMD5 = "";
            }           
            return (resultMD5);
        }

        public void FermerFichierLecture()
        {
            _lectureBinaire.Close();
            _fluxLecture.Close();
        }

        public void OuvrirFichierEcriture(String nomFichier)
        {
            // FileMode.Create empties an existing file, which lets EnregistrerHighScores overwrite
            // the first-pass file.
            _fluxEcriture = File.Open(nomFichier, FileMode.Create);
            _ecritureBinaire = new BinaryWriter(_fluxEcriture);
        }

        public void FermerFichierEcriture()
        {
            _ecritureBinaire.Close();
            _fluxEcriture.Close();
        }

        public String LireNomJoueur()
        {
            // ReadString expects the length-prefixed form written by BinaryWriter.Write(string).
            return _lectureBinaire.ReadString();
        }

        public int LireScoreJoueur()
        {
            return _lectureBinaire.ReadInt32();
        }

        public String LireMD5()
        {
            return _lectureBinaire.ReadString();
        }

        public bool TesterScore(int score)
        {
            // Uses the same strict comparison as EnregistrerScore, so a score equal to the last
            // one does not qualify.
            return (score > _joueurs[_NB_SCORES - 1].score);
        }

        public void EcrireLigneScore(Joueur joueur)
        {
            // The order, name then score, must match the reads in LireHighScores, or both the
            // pairs and the hash check go wrong.
            _ecritureBinaire.Write(joueur.nom);
            _ecritureBinaire.Write(joueur.score);
        }

        public void EcrireMD5(String md5)
        {
            _ecritureBinaire.Write(md5);
        }
        #endregion
    }
}
