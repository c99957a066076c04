/*
 * Three selectable languages; their member names are the Code strings entries carry.
 */
namespace LanguageService
{
    public enum Iso639languages
    {
        en_us = 0,
        fr_fr = 1,
        es_es = 2
    }
}
