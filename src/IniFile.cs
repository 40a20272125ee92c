/*
 * Loads a settings file into a dictionary of sections, each mapping keys to values, then serves
 * reads and writes from memory until Save rewrites the file. Parsing and SetValue both get
 * sections through RenvoyerSection, so a header seen twice, or a section set later, adds to the
 * one existing section.
 */
using System.Collections.Generic;
using System.IO;

namespace JalviLia
{
	/// <summary>
	/// Fichier de paramètres : des lignes [SECTION] suivies de lignes CLE=VALEUR
	/// </summary>
	public class IniFile
	{
		private string										_nomFichier;
		private Dictionary<string, Dictionary<string, string>>	_sections;

		/// <summary>
		/// Lit le fichier s'il existe
		/// </summary>
		public IniFile(string nomFichier)
		{
			_nomFichier	= nomFichier;
			_sections	= new Dictionary<string, Dictionary<string, string>>();

			// A missing file leaves an empty store, and GetValue then returns "" for every key.
			if(!File.Exists(_nomFichier))
				return;

			// Stays null until the first [name] line, so key lines above any header are dropped.
			Dictionary<string, string> section = null;
			foreach(string ligne in File.ReadAllLines(_nomFichier))
			{
				string texte = ligne.Trim();
				int egal = texte.IndexOf('=');
				if(texte.StartsWith("[") && texte.EndsWith("]"))
				{
					section = RenvoyerSection(texte.Substring(1, texte.Length - 2).Trim());
				}
				else if(section != null && egal > 0)
				{
					// Splits at the first '=': "A = B=C" gives key "A" and value "B=C". A repeated
					// key keeps its last value, and a line without '=' or starting with it is
					// skipped.
					section[texte.Substring(0, egal).Trim()] = texte.Substring(egal + 1).Trim();
				}
			}
		}

		/// <summary>
		/// Renvoie "" pour une section ou une clé absente
		/// </summary>
		public string GetValue(string section, string cle)
		{
			Dictionary<string, string> valeurs;
			string valeur;
			// The caller cannot tell an absent key from one stored with an empty value.
			if(_sections.TryGetValue(section, out valeurs) && valeurs.TryGetValue(cle, out valeur))
				return valeur;
			return "";
		}

		public void SetValue(string section, string cle, string valeur)
		{
			RenvoyerSection(section)[cle] = valeur;
		}

		/// <summary>
		/// Réécrit tout le fichier
		/// </summary>
		public void Save()
		{
			// Overwrites the file with only the stored pairs, so every line the constructor
			// skipped is lost.
			using(StreamWriter ecriture = new StreamWriter(_nomFichier))
			{
				foreach(KeyValuePair<string, Dictionary<string, string>> section in _sections)
				{
					ecriture.WriteLine("[" + section.Key + "]");
					foreach(KeyValuePair<string, string> valeur in section.Value)
						ecriture.WriteLine(valeur.Key + "=" + valeur.Value);
				}
			}
		}

		private Dictionary<string, string> RenvoyerSection(string nom)
		{
			Dictionary<string, string> section;
			if(!_sections.TryGetValue(nom, out section))
			{
				section = new Dictionary<string, string>();
				_sections[nom] = section;
			}
			return section;
		}
	}
}
