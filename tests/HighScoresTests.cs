/*
 * Checks the ten-line high-score table on a game with sounds off: sorted insertion, the entry
 * threshold, and the reset to the default file when Scores.dat is altered or too short. Each test
 * reads the table back through a fresh HighScores, so the file written by the first one is what is
 * checked.
 */
using System.IO;
using Xunit;

namespace JalviLia.Tests
{
	public class HighScoresTests : DossierTemporaire
	{
		private Jeu _jeu;

		public HighScoresTests()
		{
			_jeu = new Jeu(0, 0, 100, 60, 800, 600, Ressources());
			_jeu.avecSons = false;
		}

		private static Joueur[] Joueurs(HighScores highScores)
		{
			return Lire<Joueur[]>(highScores, "_joueurs");
		}

		[Fact]
		public void EnregistrerScore_InsereALaPlaceEtEcrit()
		{
			HighScores highScores = new HighScores(_jeu);
			highScores.EnregistrerScore("CENT", 100);
			highScores.EnregistrerScore("QUATREVING", 80);
			highScores.EnregistrerScore("CINQUANTE", 50);

			// 80 ties QUATREVING and goes below it. The default JOUEUR lines fill the places still
			// free, so the fifth is one of them.
			highScores.EnregistrerScore("NOUVEAU", 80);

			Joueur[] relus = Joueurs(new HighScores(_jeu));
			Assert.Equal(new[] { "CENT", "QUATREVING", "NOUVEAU", "CINQUANTE", "JOUEUR" },
				new[] { relus[0].nom, relus[1].nom, relus[2].nom, relus[3].nom, relus[4].nom });
			Assert.Equal(80, relus[2].score);
			// Recording a score also switches the game to the table view.
			Assert.Equal(Jeu.mode.HIGHSCORES, _jeu.modeEnCours);
		}

		[Fact]
		public void DixiemeLigne_SortQuandLeTableauEstPlein()
		{
			HighScores highScores = new HighScores(_jeu);
			for (int i = 1; i <= 10; i++)
				highScores.EnregistrerScore("J" + i, i * 10);

			// Ten scores from 10 to 100 fill the table. 10 only ties the lowest and is refused,
			// while 11 beats it.
			Assert.False(highScores.TesterScore(10));
			Assert.True(highScores.TesterScore(11));
			highScores.EnregistrerScore("DERNIER", 15);

			Joueur[] joueurs = Joueurs(highScores);
			Assert.Equal("J10", joueurs[0].nom);
			// J1 with 10 drops out, and 15 takes the last place, below J2 with 20.
			Assert.Equal("DERNIER", joueurs[9].nom);
		}

		[Fact]
		public void FichierFalsifie_ReinitialiseEtReecrit()
		{
			new HighScores(_jeu).EnregistrerScore("TRICHEUR", 500);
			byte[] octets = File.ReadAllBytes("Scores.dat");
			// The score just after the first name's length byte and its 8 letters.
			octets[9] = 0xFF;
			File.WriteAllBytes("Scores.dat", octets);

			Joueur[] joueurs = Joueurs(new HighScores(_jeu));

			Assert.Equal("JOUEUR", joueurs[0].nom);
			Assert.Equal(0, joueurs[0].score);
			// The altered file is refused and replaced by exactly the default file.
			Assert.Equal(File.ReadAllBytes("Scores.dat"), ReecrireDefauts());
		}

		[Fact]
		public void FichierCourt_ReinitialiseEtReecrit()
		{
			File.WriteAllBytes("Scores.dat", new byte[] { 4, 65, 66 });

			Joueur[] joueurs = Joueurs(new HighScores(_jeu));

			Assert.Equal("JOUEUR", joueurs[9].nom);
			Assert.Equal(ReecrireDefauts(), File.ReadAllBytes("Scores.dat"));
		}

		/// <summary>
		/// What a missing Scores.dat is replaced with.
		/// </summary>
		private byte[] ReecrireDefauts()
		{
			// Builds a HighScores in an empty folder so it writes its default file there. The
			// current directory is process-wide, so it is switched back before the test's own
			// Scores.dat is read again.
			string dossier = Directory.CreateDirectory("defauts").FullName;
			string ancien = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory(dossier);
			new HighScores(_jeu);
			Directory.SetCurrentDirectory(ancien);
			return File.ReadAllBytes(Path.Combine(dossier, "Scores.dat"));
		}
	}
}
