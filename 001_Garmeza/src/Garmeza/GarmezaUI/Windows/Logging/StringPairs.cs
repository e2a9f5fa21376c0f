/*
 * Builds four lookup keys from two values: each value alone, with null read as empty, and both
 * joined by "_ID_" in either order.
 */
using System.Collections.Generic;

internal static class StringPairs
{
   public static IReadOnlyCollection<string> BuildCombinations(string valueTekla, string valueSourceSystem)
   {
      // For example, "A" and "B" give A, B, B_ID_A and A_ID_B.
      List<string> places = new()
      {
        valueTekla ?? (valueTekla = string.Empty),
        valueSourceSystem ?? (valueSourceSystem = string.Empty),
        $"{valueSourceSystem}_ID_{valueTekla}",
        $"{valueTekla}_ID_{valueSourceSystem}"
     };

      return places;
   }

}
