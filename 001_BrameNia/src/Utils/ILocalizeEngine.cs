namespace BrameNia.Utils
{
	/// <summary>
	/// Supplies the languages that translated text can use.
	/// </summary>
	interface ILocalizeEngine
	{
		string[] AvailableLanguages();

		bool ActivateLanguage(string lang);

		/// <summary>
		/// Returns the text s in the language that is currently active.
		/// </summary>
		string Translate(string s);
	}
}
