/*
 * Lookups, loading and language cycling; SaveToFile and LanguageItems are reachable only through
 * the concrete LanguageService.
 */
using DatabaseService;
namespace LanguageService
{
    public interface iLanguageService
    {
        Iso639languages SelectedLanguage { get; }
        void LoadFromDB();
        void LoadFromFile(string filename);
        string GetValueToUpper(string keyName);
        string GetValue(string keyName);

        void ChangeLanguage();
    }
}
