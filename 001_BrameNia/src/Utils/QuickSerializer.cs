/*
 * Writes an object to an XML file and reads one back with XmlSerializer. Exceptions reach the
 * caller, and the finally blocks only close the file. Saving serializes by the object's runtime
 * type and overwrites the file. Loading returns an object that the caller casts to the expected
 * type.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace BrameNia.Utils
{
   public class QuickSerializer
   {
      public static void SaveUnsafe(string xmlFile, object o)
      {
         StreamWriter sw = null;
         try
         {
            XmlSerializer xs = new XmlSerializer(o.GetType());
            sw = new StreamWriter(xmlFile, false);
            xs.Serialize(sw, o);
         }
         finally
         {
            if (sw != null) sw.Close();
         }
      }

      public static object LoadUnsafe(string xmlFile, Type t)
      {
         Stream str = null;
         object ret = null;
         try
         {
            XmlSerializer xs = new XmlSerializer(t);
            str = new BufferedStream(new FileStream(xmlFile, FileMode.Open, FileAccess.Read));
            ret = xs.Deserialize(str);
         }
         finally
         {
            if (str != null) str.Close();
         }
         return ret;
      }
   }
}
