/*
 * Drives single Balle objects in an 800×600 field against walls, the invincibility bar, the
 * paddle, bricks and the speed rules, then checks position and velocity after one step. The
 * expected numbers match a 20-pixel ball: it stops at 780 on the right, at 560 above a bar at 580
 * and at 510 above a paddle at 530. Grids come from a one-row Level.txt written just before each
 * one is built.
 */
using System;
using System.IO;
using Xunit;

namespace JalviLia.Tests
{
	public class BalleTests : DossierTemporaire
	{
		/// <summary>
		/// Never activated, so a ball going down passes it, as the bottom-wall case expects.
		/// </summary>
		private static readonly BarreInvincibilite _barre = new BarreInvincibilite(0, 580, 20, 800, null);

		private static Balle Balle(int x, int y, float vx, float vy)
		{
			return new Balle(800, 600, x, y, vx, vy, null);
		}

		/// <summary>
		/// A grid at (0, 100) whose first row is the codes given.
		/// </summary>
		private Grille Grille(string premiereLigne)
		{
			// Written before the Grille is built, because the grid takes its bricks from this
			// file.
			File.WriteAllText("Level.txt", Level(1, premiereLigne));
			return new Grille(0, 100, null);
		}

		[Fact]
		public void Murs_RenvoientLaBalleSaufEnBas()
		{
			Balle gauche = Balle(1, 300, -3, 2);
			gauche.CalculerPosition(1, _barre);
			Balle droite = Balle(779, 300, 3, 2);
			droite.CalculerPosition(1, _barre);
			Balle haut = Balle(300, 1, 2, -3);
			haut.CalculerPosition(1, _barre);
			Balle bas = Balle(300, 599, 2, 3);
			bas.CalculerPosition(1, _barre);

			// From x 779, a step of 3 reaches 782, so the ball is put back at 780 = 800 − 20 and
			// vx flips. The top wall does the same with y.
			Assert.Equal(new float[] { 0, 3, 2 }, new float[] { gauche.x, gauche.vx, gauche.vy });
			Assert.Equal(new float[] { 780, -3, 2 }, new float[] { droite.x, droite.vx, droite.vy });
			Assert.Equal(new float[] { 0, 2, 3 }, new float[] { haut.y, haut.vx, haut.vy });
			// The bottom wall does not bounce the ball, and TesterLimites reports it as out.
			Assert.Equal(3, bas.vy);
			Assert.False(bas.TesterLimites(600));
		}

		[Fact]
		public void BarreInvincibilite_RenvoieLaBalleTantQuElleEstActive()
		{
			BarreInvincibilite barre = new BarreInvincibilite(0, 580, 20, 800, null);
			barre.ActiverBarre();
			Balle balle = Balle(300, 570, 2, 3);

			balle.CalculerPosition(1, barre);

			Assert.Equal(560, balle.y);
			Assert.Equal(-3, balle.vy);
		}

		[Fact]
		public void Raquette_LaColleRetientLaBalle()
		{
			Balle balle = Balle(350, 512, 1, 3);

			Assert.True(balle.TesterCollisionRaquette(300, 530, 120, 25, true));

			Assert.True(balle.estCollee);
			Assert.Equal(0, balle.vx);
			// 530 − 20: the ball rests on the paddle, and vx 0 stops it sliding.
			Assert.Equal(510, balle.y);
			balle.PositionCollee(400, 530);
			// The 50 px offset from the paddle's left edge (350 − 300) is kept when the paddle
			// moves to 400.
			Assert.Equal(450, balle.x);
		}

		[Fact]
		public void Raquette_AngleSelonLePointDImpact()
		{
			// The ball's centre is 30 px left of the paddle's centre.
			Balle balle = Balle(320, 512, 3, 4);

			Assert.True(balle.TesterCollisionRaquette(300, 530, 120, 25, false));

			// −30/80 × 0.95 × 5 ≈ −1.781. The speed of 5 from (3, 4) is kept, and vy is turned
			// upward.
			Assert.Equal(-30f / 80f * 0.95f * 5f, balle.vx, 3);
			Assert.True(balle.vy < 0);
			Assert.Equal(5, Math.Sqrt(balle.vx * balle.vx + balle.vy * balle.vy), 3);
			// A ball that stays on the paddle bounces only once.
			Assert.False(balle.TesterCollisionRaquette(300, 530, 120, 25, false));
		}

		[Fact]
		public void Brique_CoteGaucheRenvoieSeulementVx()
		{
			Grille grille = Grille("0,1");
			Balle balle = Balle(35, 100, 2, 1);

			Assert.True(balle.TesterCollisionBrique(grille));

			Assert.Equal(-2, balle.vx);
			Assert.Equal(1, balle.vy);
			// tabBriques holds only real bricks, so the brick in column 1 is at index 0.
			Assert.False(((Brique)grille.tabBriques[0]).isActive);
		}

		[Fact]
		public void Brique_CoinHautDroit_DepasseSurtoutADroite_RenvoieVx()
		{
			Grille grille = Grille("1");
			// 18 px past the right edge, 10 px above the top.
			Balle balle = Balle(48, 90, -2, 3);

			balle.TesterCollisionBrique(grille);

			Assert.Equal(2, balle.vx);
			Assert.Equal(3, balle.vy);
		}

		[Fact]
		public void Vitesse_AugmenteToutesLesCinqBriques()
		{
			// Twenty hits break this brick, so the ball touches it on every call.
			Grille grille = Grille("9");
			Balle balle = Balle(10, 110, 0, 5);
			for (int i = 0; i < 4; i++)
				balle.TesterCollisionBrique(grille);
			balle.TesterAugmentationVitesse();
			// Four hits leave |vy| at 5. The fifth makes it 5 × 1.05 = 5.25.
			Assert.Equal(5, Math.Abs(balle.vy));

			balle.TesterCollisionBrique(grille);
			balle.TesterAugmentationVitesse();

			Assert.Equal(5.25, Math.Abs(balle.vy), 3);
		}

		[Fact]
		public void Vitesse_BorneeAuxLimites()
		{
			Balle rapide = Balle(0, 0, 0, 8);
			rapide.AugmenterVitesse(true);
			Balle lente = Balle(0, 0, 0, 2);
			lente.DiminuerVitesse();
			Balle normale = Balle(0, 0, 0, 4);
			normale.AugmenterVitesse(true);
			normale.DiminuerVitesse();

			// 8 is the ceiling and 2 the floor. Raising and then lowering 4 ends at 4.5, so the
			// two steps are not inverses.
			Assert.Equal(8, rapide.vy);
			Assert.Equal(2, lente.vy);
			Assert.Equal(4.5, normale.vy, 3);
		}
	}
}
