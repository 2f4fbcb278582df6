/*
 * Builds one floor holding a single analysis beam in a fresh temporary folder, writes it with
 * WriteBeamSIM, and checks the beam's material after the write and its end points in the saved
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace TORLAREL.Tests
{
    public class BeamFileTests
    {
        [Fact]
        public void ABeamResultOfUnknownMaterialIsWrittenAsMaterialTwo()
        {
            string folder = Path.Combine(Path.GetTempPath(), "torlarel-beams-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var r = new ReadYJK(folder) { SavePath = Path.Combine(folder, "beams.sim") };
            r.YJKMdlFloor.FloorNum = 1;
            r.YJKMdlFloor.SIMIndex = new[] { 1 };
            r.YJKMdlFloor.Height = new[] { 3000 };
            r.YJKMdlFloor.LevelB = new[] { 0 };
            // Material -1 goes in, and the assertion below expects the writer to have stored 2 in
            // the beam object itself.
            r.BeamCalArr = new[] { new List<BeamCal> { new BeamCal { MdlMaterailType = -1, StP = new Point(0, 0, 3000), EndP = new Point(6000, 0, 3000) } } };

            r.WriteBeamSIM();

            Assert.Equal(2, r.BeamCalArr[0][0].MdlMaterailType);
            Assert.Contains("(0,0,3000)(6000,0,3000)", File.ReadAllText(r.SavePath));
        }
    }
}
