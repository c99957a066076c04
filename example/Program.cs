using LanguageService;
using System;
using System.Linq;

namespace Example
{
    /// <summary>
    /// Imports the language files named on the command line, loads the database, prints each
    /// language's phrases and saves them to Language.xml.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var service = new LanguageService.LanguageService(Iso639languages.en_us);
            foreach (var filename in args)
            {
                service.LoadFromFile(filename);
            }
            service.LoadFromDB();

            for (var i = 0; i < Enum.GetValues(typeof(Iso639languages)).Length; i++)
            {
                Console.WriteLine(service.SelectedLanguage);
                foreach (var item in service.LanguageItems.Where(x => x.Code == service.SelectedLanguage.ToString()))
                {
                    Console.WriteLine($"  {item.Key}: {service.GetValue(item.Key)} / {service.GetValueToUpper(item.Key)}");
                }
                service.ChangeLanguage();
            }

            var saved = LanguageExtension.SaveToFile(service);
            Console.WriteLine(saved ? "Language.xml written" : "Language.xml not written");
        }
    }
}
