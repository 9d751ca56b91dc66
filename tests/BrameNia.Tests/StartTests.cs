using System.Linq;
using Xunit;

namespace BrameNia.Tests
{
   public class StartTests
   {
      [Fact]
      public void ShippedModelsLoadWithZekaDefault()
      {
         LPCapsAccess.Init();
         Assert.StartsWith("Zeka", LPCapsAccess.Default.PrinterModel);
         Assert.Equal(5, LPCapsAccess.Default.StockFontsBytes.Count());
         Assert.Contains(LPCapsAccess.AllCaps, c => c.PrinterModel == "LP2844" && !c.SupportsScaleForms);
      }
   }
}
