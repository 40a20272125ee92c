/*
 * Plays Jeu without a window loop: clicks, mouse moves and keys go to its handlers,
 * CalculerPositions advances the balls, bonuses and shots, and Dessiner renders the frame that
 * ends some states, such as the level banner. EnJeu clicks from the intro past the score table
 * into play and waits out the banner, leaving a stuck ball on a paddle centred at x 400. Each test
 * then checks the score, lives, bricks or mode reached.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Xunit;

namespace JalviLia.Tests
{
	/// <summary>
	/// The game's jobs, driven through Jeu as FormJalviLia drives it.
	/// </summary>
	public class JeuTests : DossierTemporaire
	{
		/// <summary>
		/// Sixteen one-hit bricks, worth 500 each.
		/// </summary>
		private const string _RANGEE = "1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1";

		private static void Dessiner(Jeu jeu)
		{
			// The Sprite stub has a Graphics only between Begin and End, so the drawing is wrapped
			// in them.
			using (Sprite s = new Sprite(jeu.device))
			{
				s.Begin(SpriteFlags.AlphaBlend);
				jeu.Dessiner(s);
				s.End();
			}
		}

		/// <summary>
		/// Clicks through the intro and the table, then lets the level banner end.
		/// </summary>
		private Jeu EnJeu(string levels)
		{
			Jeu jeu = CreerJeu(levels);
			jeu.SourisClick();
			jeu.SourisClick();
			for (int i = 0; i < 1000 && Lire<bool>(jeu, "_enTransition"); i++)
			{
				// Moving the last tick back 60 s makes each draw find the banner time over. The
				// loop stops after 1000 tries.
				Ecrire(jeu, "_lastTick", Environment.TickCount - 60000);
				Dessiner(jeu);
			}
			// Centres the 120-wide paddle on x 400, which puts its left edge at 340.
			jeu.SourisBouge(400, 300);
			return jeu;
		}

		private static void Avancer(Jeu jeu, Func<bool> fin)
		{
			// Capped at 2000 steps, so a condition that is never met ends the loop.
			for (int i = 0; i < 2000 && !fin(); i++)
				jeu.CalculerPositions(jeu.device, 75);
		}

		private static int Score(Jeu jeu)
		{
			return Lire<int>(jeu, "_score");
		}

		private static Balle Balle(Jeu jeu)
		{
			return (Balle)Lire<ArrayList>(jeu, "_tabBalles")[0];
		}

		private static Grille Grille(Jeu jeu)
		{
			return Lire<Grille>(jeu, "_grille");
		}

		[Fact]
		public void ClicSurLIntro_AfficheLesMeilleursScores()
		{
			Jeu jeu = CreerJeu(Level(1, _RANGEE));

			jeu.SourisClick();
			Dessiner(jeu);

			Assert.Equal(Jeu.mode.HIGHSCORES, jeu.modeEnCours);
			Assert.True(File.Exists("Scores.dat"));
			// A fresh Scores.dat holds only default lines, JOUEUR with 0.
			Assert.All(Lire<Joueur[]>(Lire<HighScores>(jeu, "_highScores"), "_joueurs"), j => Assert.Equal("JOUEUR0", j.nom + j.score));
		}

		[Fact]
		public void BalleLancee_CasseUneBriqueEtMarque()
		{
			Jeu jeu = EnJeu(Level(1, _RANGEE));
			Assert.Equal(Jeu.mode.JEU, jeu.modeEnCours);
			Assert.Equal(400, Lire<Raquette>(jeu, "_raquette").x + 60);

			jeu.SourisClick();
			Avancer(jeu, () => Score(jeu) > 0);
			Dessiner(jeu);

			int cassees = Grille(jeu).tabBriques.Cast<Brique>().Count(b => !b.isActive);
			// One step may reach two neighbouring bricks, so one or two bricks break, at 500 each.
			// The ball then heads down.
			Assert.InRange(cassees, 1, 2);
			Assert.Equal(500 * cassees, Score(jeu));
			Assert.True(Balle(jeu).vy > 0);
		}

		[Fact]
		public void BonusAttrape_AppliqueSonEffetEtSonScore()
		{
			Jeu jeu = EnJeu(Level(1, _RANGEE));
			// Placed over the paddle, which spans x 340 to 460 at y 530, so both bonuses are
			// caught in one step.
			Bonus vie = new Bonus(350, 520, 0, Ressources());
			vie.typeBonus = Bonus.type.BONUS_VIE_SUPPLEMENTAIRE;
			Bonus pomme = new Bonus(350, 520, 0.9999, Ressources());
			Lire<ArrayList>(jeu, "_tabBonus").AddRange(new[] { vie, pomme });

			jeu.CalculerPositions(jeu.device, 75);
			Dessiner(jeu);

			// Lives go from 2 to 3, the two catches add 121000 together, and only one floating
			// score is shown.
			Assert.Equal(3, Lire<int>(jeu, "_nbVies"));
			Assert.Equal(1000 + 120000, Score(jeu));
			Assert.Single(Lire<ArrayList>(jeu, "_tabScoreBonus"));
			Assert.Empty(Lire<ArrayList>(jeu, "_tabBonus"));
		}

		[Fact]
		public void Mitraillette_DeuxTirsCassentLesBriquesAuDessus()
		{
			Jeu jeu = EnJeu(Level(1, _RANGEE));
			// The ball stays stuck, so only the shots break bricks.
			Ecrire(jeu, "_colle", false);
			jeu.AppliquerBonus(Bonus.type.BONUS_MITRAILLETTE, jeu.device);

			jeu.SourisClick();
			Assert.Equal(2, Lire<ArrayList>(jeu, "_tabTirsMitraillette").Count);
			Avancer(jeu, () => Lire<ArrayList>(jeu, "_tabTirsMitraillette").Count == 0);

			// The guns sit over columns 7 and 8 of a paddle from 340 to 460.
			Assert.Equal(new[] { 7, 8 }, Enumerable.Range(0, 16).Where(i => !((Brique)Grille(jeu).tabBriques[i]).isActive));
			// Two bricks broken, at 500 each.
			Assert.Equal(1000, Score(jeu));
		}

		[Fact]
		public void BallesPerdues_CoutentUneViepuisTerminentLaPartie()
		{
			Jeu jeu = EnJeu(Level(1, _RANGEE));
			jeu.SourisClick();
			// Below the 600-pixel field, the ball is lost: one life goes and a new stuck ball is
			// served.
			Balle(jeu).y = 700;
			jeu.CalculerPositions(jeu.device, 75);
			Assert.Equal(1, Lire<int>(jeu, "_nbVies"));
			Assert.True(Balle(jeu).estCollee);

			Ecrire(jeu, "_nbVies", 0);
			Ecrire(jeu, "_score", 5000);
			jeu.SourisClick();
			Balle(jeu).y = 700;
			jeu.CalculerPositions(jeu.device, 75);
			Dessiner(jeu);
			Assert.True(Lire<bool>(jeu, "_partiePerdue"));

			jeu.SourisClick();
			// 5000 beats the default zeros, so the name entry opens with that score.
			Assert.Equal(Jeu.mode.SAISIESCORE, jeu.modeEnCours);
			Assert.Equal(5000, Lire<int>(Lire<SaisieScore>(jeu, "_saisieScore"), "_score"));
		}

		[Fact]
		public void PartieTerminee_SansRecord_TableauPuisNouvellePartie()
		{
			Jeu jeu = EnJeu(Level(1, _RANGEE));
			// A score of 0 only ties the table's zeros, so the game goes to the table and not to
			// name entry.
			Ecrire(jeu, "_nbVies", 0);
			jeu.SourisClick();
			Balle(jeu).y = 700;
			jeu.CalculerPositions(jeu.device, 75);

			jeu.SourisClick();
			Assert.Equal(Jeu.mode.HIGHSCORES, jeu.modeEnCours);
			jeu.SourisClick();

			Assert.Equal(Jeu.mode.JEU, jeu.modeEnCours);
			// The next click starts over with 2 lives, a stuck ball and a full grid.
			Assert.Equal(2, Lire<int>(jeu, "_nbVies"));
			Assert.True(Balle(jeu).estCollee);
			Assert.True(Grille(jeu).tabBriques.Cast<Brique>().All(b => b.isActive));
		}

		[Fact]
		public void GrilleVide_PasseAuLevelSuivant()
		{
			// The indestructible brick does not hold the level back.
			Jeu jeu = EnJeu(Level(1, "1,9") + Level(2, "0,2,2"));
			jeu.SourisClick();
			((Brique)Grille(jeu).tabBriques[0]).Toucher(false);

			jeu.CalculerPositions(jeu.device, 75);
			Dessiner(jeu);

			// "0,2,2" has two bricks, since 0 is an empty cell.
			Assert.Equal(2, Grille(jeu).RenvoyerNumeroLevel());
			Assert.Equal(2, Grille(jeu).RenvoyerNombreBriques());
			Assert.True(Lire<bool>(jeu, "_enTransition"));
			Assert.True(Balle(jeu).estCollee);
		}

		[Fact]
		public void Saisie_ToucheEtEntreeEnregistrentLeNom()
		{
			Jeu jeu = CreerJeu(Level(1, _RANGEE));
			Lire<SaisieScore>(jeu, "_saisieScore").AffecterScore(2500);
			jeu.ChangerMode(Jeu.mode.SAISIESCORE);

			// Back erases the X and D2 types 2, giving "LIA2".
			foreach (Keys touche in new[] { Keys.L, Keys.I, Keys.X, Keys.Back, Keys.A, Keys.D2, Keys.Enter })
				jeu.ToucheEnfoncee(new KeyEventArgs(touche));
			Dessiner(jeu);

			Assert.Equal(Jeu.mode.HIGHSCORES, jeu.modeEnCours);
			Joueur premier = Lire<Joueur[]>(new HighScores(jeu), "_joueurs")[0];
			Assert.Equal("LIA2", premier.nom);
			Assert.Equal(2500, premier.score);
		}

		[Fact]
		public void BonusHic_InverseLaRaquette()
		{
			Jeu jeu = EnJeu(Level(1, _RANGEE));

			jeu.AppliquerBonus(Bonus.type.BONUS_HIC, jeu.device);
			jeu.SourisBouge(100, 300);
			// Reversed: 800 − 100 = 700 is the centre, so x is 640. The Colle bonus ends the
			// reversal.
			Assert.Equal(700 - 60, Lire<Raquette>(jeu, "_raquette").x);

			jeu.AppliquerBonus(Bonus.type.BONUS_COLLE, jeu.device);
			jeu.SourisBouge(100, 300);
			Assert.Equal(100 - 60, Lire<Raquette>(jeu, "_raquette").x);
		}

		[Fact]
		public void BonusTroisBalles_TripleChaqueBalle()
		{
			Jeu jeu = EnJeu(Level(1, _RANGEE));

			jeu.AppliquerBonus(Bonus.type.BONUS_TROIS_BALLES, jeu.device);

			ArrayList balles = Lire<ArrayList>(jeu, "_tabBalles");
			Assert.Equal(3, balles.Count);
			Assert.False(((Balle)balles[0]).estCollee);
			// The second ball mirrors vx and the third mirrors vy. The first is launched rather
			// than left stuck.
			Assert.Equal(-((Balle)balles[0]).vx, ((Balle)balles[1]).vx);
			Assert.Equal(-((Balle)balles[0]).vy, ((Balle)balles[2]).vy);
		}
	}
}
