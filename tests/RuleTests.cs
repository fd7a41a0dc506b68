/*
 * Checks rules of Form2 on one form shared by all tests, connected once through Device and
 * disposed after them. The filter test ticks channel cells, computes filters, applies them back
 * through UpdateView and expects the same rows again.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AmpliProgrammer;
using Xunit;

namespace Tests {
  /// <summary>
  /// The rules that the jobs rest on, on one Form2 connected to an empty stand-in.
  /// </summary>
  public class RuleTests : IClassFixture<RuleTests.Connected> {
    /// <summary>
    /// xUnit builds this once for the class, so every test works on the same form.
    /// </summary>
    public sealed class Connected : System.IDisposable {
      internal readonly Device Device = new Device();
      public Form2 Form2;
      public Connected() { Ui.Run(() => Form2 = Device.Connect()); }
      public void Dispose() { Device.Dispose(); }
    }

    readonly Form2 form2;
    public RuleTests(Connected connected) { form2 = connected.Form2; }

    void Tick(string column, params int[] channels) {
      foreach(int channel in channels)
        JobTests.Cell(form2, channel, column).Value = true;
    }

    /// <summary>
    /// Inclusive at both ends, so Run(21, 34) gives 14 numbers.
    /// </summary>
    static IEnumerable<int> Run(int first, int last) {
      return Enumerable.Range(first, last - first + 1);
    }

    [Fact]
    public void CalcolaFiltri_SplitsRunsNumbersSlotsAcrossInputs_AndUpdateViewMapsBack() {
      Ui.Run(() => {
        // The empty list is applied first, so the expected rows follow from the ticks below alone.
        Ui.Call(form2, "UpdateView", new List<object>());
        Tick("IN1", Run(21, 34).Append(36).ToArray());
        Tick("non_aggregare", 36);
        Tick("IN2", 37, 39, 40);
        Tick("IN3", Run(43, 49).Append(3).ToArray());
        Tick("IN4", Run(52, 60).ToArray());
        // Each row starts with the input (1 to 4) and then the slot index, counting 0 to 12 in
        // order.
        var expected = new[] {
          new[] { 1, 0, 470, 502, 0 }, new[] { 1, 1, 502, 534, 0 }, new[] { 1, 2, 534, 558, -1 }, new[] { 1, 3, 558, 582, -2 },
          new[] { 2, 4, 598, 606, -3 }, new[] { 2, 5, 614, 630, -2 },
          new[] { 3, 6, 646, 678, -1 }, new[] { 3, 7, 678, 702, -2 },
          new[] { 4, 8, 718, 742, -1 }, new[] { 4, 9, 742, 766, -1 }, new[] { 4, 10, 766, 790, -2 },
          new[] { 1, 11, 590, 598, -4 }, new[] { 3, 12, 174, 230, -4 } };
        var filters = form2.CalcolaFiltri();
        Assert.Equal(expected, filters.Cast<int[]>());
        // Applying the computed rows must tick the same cells, so computing again gives equal
        // rows.
        Ui.Call(form2, "UpdateView", filters);
        Assert.Equal(expected, form2.CalcolaFiltri().Cast<int[]>());
      });
    }

    [Fact]
    public void GetRangeString_JoinsNeighboursIntoRanges() {
      Assert.Equal("21-23,25,27-28", Form2.GetRangeString(new[] { 21, 22, 23, 25, 27, 28 }));
      Assert.Equal("21", Form2.GetRangeString(new[] { 21 }));
      Assert.Equal("", Form2.GetRangeString(new int[0]));
    }

    [Fact]
    public void Traduci_GivesTheLineWithBreaks_OrTheBackupPastTheEndOrWithoutTheFile() {
      // FILE_LINGUA is static, so the old path is put back in finally.
      var file = Program.FILE_LINGUA;
      Program.FILE_LINGUA = Path.GetTempFileName();
      try {
        File.WriteAllLines(Program.FILE_LINGUA, new[] { "Exit", "one;two" });
        // Index 1 takes the second line, and each semicolon becomes a newline.
        Assert.Equal("one\ntwo", Program.Traduci(1, "x"));
        Assert.Equal("backup", Program.Traduci(5, "backup"));
        File.Delete(Program.FILE_LINGUA);
        Assert.Equal("backup", Program.Traduci(0, "backup"));
      } finally {
        Program.FILE_LINGUA = file;
      }
    }
  }
}
