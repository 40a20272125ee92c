namespace JalviLia
{
	/// <summary>
	/// Représente un joueur pour record
	/// </summary>
	public class Joueur
	{
		string _nom;
		int _score;

		/// <summary>
		/// Stores both values as given; nothing checks for a null name.
		/// </summary>
		public Joueur(string nom, int score)
		{
			_nom = nom;
			_score = score;
		}

		// propriétés
		public int score
		{
			get{return _score;}
			set{_score = value;}
		}

		public string nom
		{
			get{return _nom;}
			set{_nom = value;}
		}		
	}
}
