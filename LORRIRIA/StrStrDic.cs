/*
 * A string-to-string dictionary that holds a search document's fields.
 */
using System.Collections.Generic;

namespace LORRIRIA
{
    public class StrStrDic : System.Collections.Generic.Dictionary<string, string>
    {
    };
}
