/*
 * Runs the main window without its message loop and calls its handlers directly to check the
 * menus, the pause key, the options saved to and read back from Jalvilia.ini, the missing-music
 * case, the About box and Quit. Each test starts from a copied Level.txt and a placeholder music
 * file, and Demarrer repeats the two setup calls Main makes before the window can draw or play.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace JalviLia.Tests
{
	public class FormJalviLiaTests : DossierTemporaire
	{
		public FormJalviLiaTests()
		{
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Level.txt"), "Level.txt");
			// An empty file is enough for the Audio stub, which only opens it.
			File.WriteAllText("musique.mp3", "");
		}

		/// <summary>
		/// The window as Main starts it, without its message loop.
		/// </summary>
		private static FormJalviLia Demarrer()
		{
			FormJalviLia form = new FormJalviLia();
			// Graphics first, then sounds, in the order Main uses.
			Appeler(form, "InitializeGraphics");
			Appeler(form, "InitializeSounds");
			return form;
		}

		private static MenuItem Menu(FormJalviLia form, string nom)
		{
			return Lire<MenuItem>(form, nom);
		}

		private static string[] Ini()
		{
			return File.ReadAllLines("Jalvilia.ini");
		}

		[Fact]
		public void Demarrage_OuvreLaFenetreEtAfficheLesImagesParSeconde()
		{
			using (FormJalviLia form = Demarrer())
			{
				Appeler(form, "OnPaint", new PaintEventArgs(form.CreateGraphics(), form.ClientRectangle));

				Assert.Equal(new[] { "&Fichier", "&Options", "&?" }, form.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				Assert.Equal(new System.Drawing.Size(800, 600), Lire<Panel>(form, "panel").Size);
				// After one paint, no frame has been counted yet, so the title shows 0.
				Assert.Equal("JalviLia (0  images/s)", form.Text);
				Assert.Equal(Jeu.mode.PRESENTATION, Lire<Jeu>(form, "_jeu").modeEnCours);
			}
		}

		[Fact]
		public void ToucheP_BasculeLaPauseEtLeMenu()
		{
			using (FormJalviLia form = Demarrer())
			{
				Jeu jeu = Lire<Jeu>(form, "_jeu");
				jeu.ChangerMode(Jeu.mode.JEU);
				// The pause is tested in game mode after a click, the state in which P is pressed
				// while playing.
				jeu.SourisClick();

				Appeler(form, "FormJalviLia_KeyDown", form, new KeyEventArgs(Keys.P));
				Assert.True(jeu.EnPause());
				Assert.True(Menu(form, "menuPause").Checked);

				Appeler(form, "MenuPause_Click", form, EventArgs.Empty);
				Assert.False(jeu.EnPause());
				Assert.False(Menu(form, "menuPause").Checked);
			}
		}

		[Fact]
		public void Options_EnregistreesPuisRelues()
		{
			using (FormJalviLia form = Demarrer())
			{
				object texture = Lire<object>(Lire<Jeu>(form, "_jeu"), "_textureTextes");
				Appeler(form, "MenuSons_Click", form, EventArgs.Empty);
				Appeler(form, "MenuImagesDeFond_Click", form, EventArgs.Empty);
				Appeler(form, "MenuImmediat_Click", form, EventArgs.Empty);
				// The device reset reloaded the textures.
				Assert.NotSame(texture, Lire<object>(Lire<Jeu>(form, "_jeu"), "_textureTextes"));
			}
			// Read after the form is disposed, so the options are on disk by then.
			Assert.Contains("SONS=OFF", Ini());
			Assert.Contains("AFFICHAGE=IMMEDIAT", Ini());

			// Built without Demarrer: the settings come from the ini file alone.
			using (FormJalviLia form = new FormJalviLia())
			{
				Jeu jeu = Lire<Jeu>(form, "_jeu");
				Assert.False(jeu.avecSons);
				Assert.False(jeu.avecImagesDeFond);
				Assert.True(jeu.avecMusique);
				Assert.False(Menu(form, "menuSons").Checked);
				Assert.True(Lire<bool>(form, "_affichageImmediat"));
				Assert.True(Menu(form, "menuImmediat").Checked);
			}
		}

		[Fact]
		public void FichierIni_RegleDeChaqueValeur()
		{
			// Each value tests one rule: an empty MUSIQUE means on, a lowercase "on" for SONS
			// means off, and 19 for the capture rate is refused.
			File.WriteAllText("Jalvilia.ini", "[PARAMETRES]\nMUSIQUE=\nSONS=on\nIMAGES=ON\nFRAMERATE_CAPTURE=19\nAFFICHAGE=\n");
			using (FormJalviLia form = new FormJalviLia())
			{
				Jeu jeu = Lire<Jeu>(form, "_jeu");
				Assert.True(jeu.avecMusique);
				Assert.False(jeu.avecSons);
				Assert.True(jeu.avecImagesDeFond);
				Assert.Equal(0, Lire<int>(form, "_framerateCapture"));
				Assert.False(Lire<bool>(form, "_affichageImmediat"));
			}
			// The values read are written back in upper case.
			Assert.Contains("MUSIQUE=ON", Ini());
			Assert.Contains("SONS=OFF", Ini());

			// 20 is accepted and ticks its menu, and any non-empty AFFICHAGE other than the empty
			// string, here AUTRE, selects immediate display.
			File.WriteAllText("Jalvilia.ini", "[PARAMETRES]\nFRAMERATE_CAPTURE=20\nAFFICHAGE=AUTRE\n");
			using (FormJalviLia form = new FormJalviLia())
			{
				Assert.Equal(20, Lire<int>(form, "_framerateCapture"));
				Assert.True(Menu(form, "menuCapturerFramerate").Checked);
				Assert.True(Lire<bool>(form, "_affichageImmediat"));
			}
		}

		[Fact]
		public void MusiqueIntrouvable_CoupeLaMusiqueEtSonMenu()
		{
			File.Delete("musique.mp3");

			using (FormJalviLia form = Demarrer())
			{
				Assert.False(Lire<Jeu>(form, "_jeu").avecMusique);
				// Without the file, music is switched off, its menu is greyed and OFF is saved.
				Assert.False(Menu(form, "menuMusique").Enabled);
			}
			Assert.Contains("MUSIQUE=OFF", Ini());
		}

		[Fact]
		public void APropos_AfficheLaVersionEtSeFermeParEntreeOuEchap()
		{
			foreach (Keys touche in new[] { Keys.Enter, Keys.Escape })
			{
				using (FormAPropos aPropos = new FormAPropos())
				{
					aPropos.Show();
					Assert.Equal("Version " + typeof(FormAPropos).Assembly.GetName().Version, Lire<Label>(aPropos, "labelVersion").Text);

					// Enter and Escape each hide the box.
					Appeler(aPropos, "ProcessDialogKey", touche);

					Assert.False(aPropos.Visible);
				}
			}
		}

		[Fact]
		public void Quitter_FermeLaFenetre()
		{
			FormJalviLia form = Demarrer();
			form.Show();

			Appeler(form, "MenuQuitter_Click", form, EventArgs.Empty);

			// Quitting disposes the form, not just hides it.
			Assert.True(form.IsDisposed);
		}
	}
}
