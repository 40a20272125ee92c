/*
 * Checks how Bonus turns a random number in [0, 1) into a bonus type through its weight table, and
 * how Raquette grows, shrinks and follows the mouse inside an 800-pixel-wide window. A paddle
 * starts 120 wide, so its centre is x + 60.
 */
using System.Linq;
using Xunit;

namespace JalviLia.Tests
{
	public class BonusTests
	{
		[Fact]
		public void Tirage_ParcourtToutLeTableauDesPoids()
		{
			// Run before any Bonus is built, so every draw below reads the filled weight table.
			Bonus.ConstruireTableauBonus();
			int[] tirages = new int[(int)Bonus.type.TOTAL];
			// alea sweeps 0, 0.001 … 0.999, giving each type a share in proportion to its weight.
			for (int alea = 0; alea < 1000; alea++)
				tirages[(int)new Bonus(0, 0, alea / 1000.0, null).typeBonus]++;

			// Each type gets weight × 1000 / 1252 draws, truncated; the first also gets 0.
			Assert.Equal(64, tirages[(int)Bonus.type.BONUS_VITESSE_BALLE_AUGMENTE]);
			Assert.Equal(95, tirages[(int)Bonus.type.BONUS_VITESSE_BALLE_DIMINUE]);
			Assert.Equal(15, tirages[(int)Bonus.type.BONUS_VIE_SUPPLEMENTAIRE]);
			Assert.Equal(3, tirages[(int)Bonus.type.BONUS_FRUIT_CERISES]);
			Assert.True(tirages.All(n => n > 0));
			// A draw of 0.9999 falls in the last slot of the table.
			Assert.Equal(Bonus.type.BONUS_FRUIT_POMME, new Bonus(0, 0, 0.9999, null).typeBonus);
		}
	}

	public class RaquetteTests
	{
		private static Raquette Raquette(int x)
		{
			Raquette raquette = new Raquette(800, 600, DossierTemporaire.Ressources());
			raquette.Positionner(x, 530);
			return raquette;
		}

		[Fact]
		public void Agrandir_GardeLeCentreEtResteDansLaFenetre()
		{
			Raquette milieu = Raquette(300);
			milieu.Agrandir(null);
			Raquette gauche = Raquette(5);
			gauche.Agrandir(null);
			Raquette droite = Raquette(670);
			droite.Agrandir(null);

			// Width 120 grows by 20 and x drops by 10, so the centre stays at 360. Near an edge, x
			// is clamped to 0 or to 800 − 140 = 660.
			Assert.Equal(new[] { 290, 140 }, new[] { milieu.x, milieu.tailleX });
			Assert.Equal(0, gauche.x);
			Assert.Equal(800 - 140, droite.x);
		}

		[Fact]
		public void Taille_BorneeEntre40Et240()
		{
			Raquette raquette = Raquette(300);
			for (int i = 0; i < 10; i++)
				raquette.Agrandir(null);
			Assert.Equal(240, raquette.tailleX);
			for (int i = 0; i < 20; i++)
				raquette.Diminuer(null);

			Assert.Equal(40, raquette.tailleX);
			// Shrinking from 240 to 40 with the centre kept at 360 ends at x = 360 − 20 = 340.
			Assert.Equal(340, raquette.x);
		}

		[Fact]
		public void Deplacer_CentreSurLaSourisDansLaFenetre()
		{
			Raquette raquette = Raquette(0);
			raquette.Deplacer(400);
			// Centred on the mouse: 400 − 60 = 340. The clamps give 0, and 800 − 120 = 680 for
			// 790.
			Assert.Equal(340, raquette.x);
			raquette.Deplacer(-50);
			Assert.Equal(0, raquette.x);
			raquette.Deplacer(790);
			Assert.Equal(680, raquette.x);
		}
	}
}
