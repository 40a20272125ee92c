/*
 * Checks, for each brick type, how many hits break it, the score of each hit and whether it may
 * drop a bonus. Toucher(true) stands for a hit by the invincible ball.
 */
using Xunit;

namespace JalviLia.Tests
{
	public class BriqueTests
	{
		private static Brique Brique(Brique.typeBrique type)
		{
			return new Brique(0, 0, 50, 20, type, null);
		}

		[Fact]
		public void Standard_CasseAuPremierCoup()
		{
			Brique brique = Brique(JalviLia.Brique.typeBrique.standardVert);

			brique.Toucher(false);

			Assert.False(brique.isActive);
			Assert.Equal(500, brique.RenvoyerScore());
			// A standard brick breaks at once, scores 500 and may drop a bonus.
			Assert.True(brique.PeutDonnerBonus());
		}

		[Fact]
		public void TroisCoups_DeuxTouchesPuisLaCasse()
		{
			Brique brique = Brique(JalviLia.Brique.typeBrique.troisCoups);
			int[] scores = new int[3];
			for (int i = 0; i < 3; i++)
			{
				Assert.True(brique.isActive);
				Assert.False(brique.PeutDonnerBonus());
				brique.Toucher(false);
				scores[i] = brique.RenvoyerScore();
			}

			// RenvoyerScore gives the points of the last hit: 200 for each hit the brick survives,
			// 1000 for the hit that breaks it.
			Assert.Equal(new[] { 200, 200, 1000 }, scores);
			Assert.False(brique.isActive);
		}

		[Fact]
		public void Indestructible_VingtCoupsSansBonus()
		{
			Brique brique = Brique(JalviLia.Brique.typeBrique.indestructible);
			int total = 0;
			for (int i = 0; i < 19; i++)
			{
				brique.Toucher(false);
				total += brique.RenvoyerScore();
			}
			Assert.True(brique.isActive);

			brique.Toucher(false);

			// 19 surviving hits at 20 points give 380, then the breaking twentieth hit gives 4000.
			Assert.Equal(19 * 20, total);
			Assert.Equal(4000, brique.RenvoyerScore());
			Assert.False(brique.isActive);
			Assert.False(brique.PeutDonnerBonus());
		}

		[Fact]
		public void BalleInvincible_CasseTouteBriqueEnUnCoup()
		{
			Brique brique = Brique(JalviLia.Brique.typeBrique.indestructible);

			// An invincible hit breaks even this brick at once and earns its breaking score.
			brique.Toucher(true);

			Assert.False(brique.isActive);
			Assert.Equal(4000, brique.RenvoyerScore());
		}
	}
}
