using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Microsoft.DirectX.DirectSound;
using Xunit;
using Device = Microsoft.DirectX.Direct3D.Device;

// The game reads and writes its files in the working directory, which each test changes.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalviLia.Tests
{
	/// <summary>
	/// Runs each test in a new temporary working directory.
	/// </summary>
	public abstract class DossierTemporaire : IDisposable
	{
		private readonly string _ancien = Environment.CurrentDirectory;
		protected readonly string Dossier = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		protected DossierTemporaire()
		{
			Directory.CreateDirectory(Dossier);
			Environment.CurrentDirectory = Dossier;
		}

		public virtual void Dispose()
		{
			Environment.CurrentDirectory = _ancien;
			Directory.Delete(Dossier, true);
		}

		/// <summary>
		/// A level of 20 rows: the rows given, then empty ones.
		/// </summary>
		protected static string Level(int numero, params string[] lignes)
		{
			string vide = string.Join(",", Enumerable.Repeat("0", 16));
			return "LEVEL" + numero + "\n" + string.Join("\n", lignes.Concat(Enumerable.Repeat(vide, 20 - lignes.Length))) + "\n";
		}

		/// <summary>
		/// The game's resources, as FormJalviLia opens them.
		/// </summary>
		internal static ResourceManager Ressources()
		{
			return new ResourceManager("JalviLia.JalviLia", typeof(Jeu).Assembly);
		}

		/// <summary>
		/// A Jeu joined as FormJalviLia joins it: the 800x600 panel, its device, the textures and
		/// the sounds.
		/// </summary>
		protected Jeu CreerJeu(string levels, ResourceManager rm = null)
		{
			File.WriteAllText("Level.txt", levels);
			File.WriteAllText("musique.mp3", "");
			Panel panel = new Panel();
			panel.Size = new System.Drawing.Size(800, 600);
			Jeu jeu = new Jeu(0, 0, 100, 60, 800, 600, rm ?? Ressources());
			Device device = new Device(0, Microsoft.DirectX.Direct3D.DeviceType.Hardware, panel,
				Microsoft.DirectX.Direct3D.CreateFlags.SoftwareVertexProcessing, new Microsoft.DirectX.Direct3D.PresentParameters());
			jeu.ChargerTexture(device);
			jeu.InitialiserSon(new Microsoft.DirectX.DirectSound.Device(), new BufferDescription());
			return jeu;
		}

		protected static T Lire<T>(object objet, string champ)
		{
			return (T)Champ(objet, champ).GetValue(objet);
		}

		protected static void Ecrire(object objet, string champ, object valeur)
		{
			Champ(objet, champ).SetValue(objet, valeur);
		}

		protected static void Appeler(object objet, string methode, params object[] arguments)
		{
			objet.GetType().GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objet, arguments);
		}

		private static FieldInfo Champ(object objet, string champ)
		{
			return objet.GetType().GetField(champ, BindingFlags.NonPublic | BindingFlags.Instance);
		}
	}
}
