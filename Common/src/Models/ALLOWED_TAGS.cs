/*
 * Answers whether an HTML tag name is on a fixed list, comparing against the upper-cased input, so
 * "div" and "Div" both match "DIV"; a null or empty name never matches.
 */
using System.Linq;

namespace Common.Models
{
    public static class ALLOWED_TAGS
    {
        public static bool Contains(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }

            return _allowedTags.Contains(s.ToUpper());
        }

        static string[] _allowedTags = {                
                                         "BODY","A","BLOCKQUOTE","TBODY","DIV","SPAN","H1","H2","H3","H4","H5","H6","ADDRESS","EM","STRONG","DFN",
                                         "CODE","SAMP","KBD","VAR","CITE","Q","SUB","SUP","P","PRE","INS","DEL","LI","DT","DD","CAPTION","TH","TD",
                                         "TT","I","B","BIG","SMALL","FIELDSET","LEGEND","NOBR","FONT"                                            
        };
    }
}
