using System;
using BrameNia.Utils;

namespace BrameNia.Data
{
   /// <summary>
   /// Checks a name for an item stored on the printer: the printer takes names in quotes and
   /// separates arguments by commas.
   /// </summary>
   public class LPItemNameChecker
   {
      public const int MaxLength = 8;

      /// <summary>
      /// Returns the trimmed name, or throws with a message saying what is wrong with it.
      /// </summary>
      public string Calibrate(string name)
      {
         name = (name ?? "").Trim();
         if (name.Length == 0)
            throw new ArgumentException(L._("The name is empty"));
         if (name.IndexOf('"') >= 0)
            throw new ArgumentException(L._("The name must not contain a quote (\")"));
         if (name.IndexOf(',') >= 0)
            throw new ArgumentException(L._("The name must not contain a comma"));
         foreach (char c in name)
         {
            if (c > 127)
               throw new ArgumentException(L._("The name must contain only ASCII characters"));
         }
         if (name.Length > MaxLength)
            throw new ArgumentException(L._("The name must not be longer than {0} characters", MaxLength));
         return name;
      }
   }
}
