/*
 * Names a concrete integer-list type that adds nothing to List<int>.
 */
using System.Collections.Generic;

namespace LORRIRIA
{
    public class ListOfInt: List<int>{}
}
