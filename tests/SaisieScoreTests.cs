using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;
using Xunit;

namespace JalviLia.Tests
{
	public class SaisieScoreTests : DossierTemporaire
	{
		private readonly Jeu _jeu;
		private readonly HighScores _highScores;
		private readonly SaisieScore _saisie;

		public SaisieScoreTests()
		{
			_jeu = new Jeu(0, 0, 100, 60, 800, 600, Ressources());
			_jeu.avecSons = false;
			_highScores = new HighScores(_jeu);
			_saisie = new SaisieScore(_jeu, _highScores);
			_saisie.AffecterScore(700);
		}

		/// <summary>
		/// The game's resources, with a red right arrow.
		/// </summary>
		private class FlecheDroiteRouge : ResourceManager
		{
			public FlecheDroiteRouge() : base("JalviLia.JalviLia", typeof(Jeu).Assembly) { }

			public override object GetObject(string name)
			{
				if (name != "FlecheD_r")
					return base.GetObject(name);
				Bitmap rouge = new Bitmap(100, 100);
				using (Graphics g = Graphics.FromImage(rouge))
					g.Clear(Color.Red);
				return rouge;
			}
		}

		private void Touche(Keys touche)
		{
			_saisie.ToucheEnfoncee(new KeyEventArgs(touche));
		}

		private string Nom
		{
			get { return Lire<string>(_saisie, "_nom"); }
		}

		[Fact]
		public void Nom_DixCaracteresAuPlus()
		{
			for (int i = 0; i < 12; i++)
				Touche(Keys.A + i);
			Touche(Keys.Space);
			// The wheel still moves to a typed letter.
			Touche(Keys.Z);

			Assert.Equal("ABCDEFGHIJ", Nom);
			Assert.Equal('Z', Lire<char>(_saisie, "_carCourant"));
		}

		[Fact]
		public void NomVide_JamaisEnregistre()
		{
			Touche(Keys.Enter);
			// The OK button.
			_saisie.SourisClick(500, 380);
			Touche(Keys.B);
			Touche(Keys.Back);
			Touche(Keys.Enter);

			Assert.Equal("JOUEUR", Lire<Joueur[]>(_highScores, "_joueurs")[0].nom);
			Assert.NotEqual(Jeu.mode.HIGHSCORES, _jeu.modeEnCours);
		}

		[Fact]
		public void Roue_TourneDansLesDeuxSens()
		{
			Touche(Keys.Left);
			Touche(Keys.Space);
			Touche(Keys.Right);
			Touche(Keys.Space);
			// The right arrow on screen, then the current letter.
			_saisie.SourisClick(640, 270);
			_saisie.SourisClick(400, 260);

			Assert.Equal("9AB", Nom);
		}

		[Fact]
		public void Textures_ChacuneSonImage()
		{
			SaisieScore saisie = Lire<SaisieScore>(CreerJeu(Level(1), new FlecheDroiteRouge()), "_saisieScore");

			Bitmap flecheDroite = Lire<Bitmap>(Lire<Texture>(saisie, "_textureFRD"), "Image");
			Assert.Equal(Color.Red.ToArgb(), flecheDroite.GetPixel(50, 50).ToArgb());
		}
	}
}
