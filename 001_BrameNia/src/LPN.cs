namespace BrameNia
{
   /// <summary>
   /// File extensions (without the dot) of the files the program reads and writes.
   /// </summary>
   public static class LPN
   {
      public const string FontFileExtBin = Fonting.BitFont.FileExt;
      public const string FontFileExtXml = "xml";
      public const string FontFileExtZfn = "zfn";
      public const string FormFormatFileExt = Forming.FormSavePack.FileExt;
      public const string ExtFormText = "ejf";
      public const string ScaleFileExt = Scaleing.ScaleDef.FileExt;
   }
}
