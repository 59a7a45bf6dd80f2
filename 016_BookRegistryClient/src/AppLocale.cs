/*
 * Defines locale choices: a neutral value, plus EN and RU.
 */
using System.Linq.Expressions;

namespace BookRegistry.Client
{
    public enum AppLocale
    {
        Neutral,
        EN,
        RU
    }
}
