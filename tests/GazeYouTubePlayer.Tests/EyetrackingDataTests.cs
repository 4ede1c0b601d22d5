/*
 * Tests reading, saving, transforming, searching and time lookup of gaze sheets, mostly
 * IdfTxtDocument. Its data comes from small files written with WriteFile into the test's Dir or
 * from sheets built in memory. loadIdf gives a two-eye SMI export of three samples and two
 * messages. leftEyeDocument builds left-eye-only documents whose sample i looks at x = i, so an X
 * read back shows which sample, or what blend of samples, a lookup or transform used. left and
 * right pick one eye out of GetGazePosition.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrivaRix.Eyetracking.Data;
using BrivaRix.Eyetracking.Data.Evm;
using BrivaRix.Eyetracking.Data.Transformations;
using QuariLix;
using Xunit;

namespace GazeYouTubePlayer.Tests
{
    public class EyetrackingDataTests : TempDirectoryTest
    {
        /// <summary>
        /// Tab-separated, with the four pupil diameter columns before the four point-of-regard
        /// columns.
        /// </summary>
        const string Columns = "Time\tType\tTrial\tL Dia X [px]\tL Dia Y [px]\tR Dia X [px]\tR Dia Y [px]\tL POR X [px]\tL POR Y [px]\tR POR X [px]\tR POR Y [px]";

        /// <summary>
        /// An SMI export with decimal commas, two stimuli and three samples of both eyes
        /// </summary>
        IdfTxtDocument loadIdf()
        {
            // "14,5" and "100,5" check that decimal commas are read: the first left position
            // becomes 100.5. Each message shares the timestamp of the sample after it.
            return IdfTxtDocument.Load(WriteFile("export.txt",
                "## Calibration Area:\t1280\t1024",
                "## Number of Samples:\t3",
                Columns,
                "1000000\tMSG\t1\t# Message: img1.jpg",
                "1000000\tSMP\t1\t14,5\t14\t15\t15\t100,5\t200\t110\t210",
                "1010000\tSMP\t1\t14\t14\t15\t15\t120\t220\t130\t230",
                "1020000\tMSG\t1\t# Message: img2.jpg",
                "1020000\tSMP\t1\t14\t14\t15\t15\t140\t240\t150\t250"), GazeDataColumnNames.IdfDefault);
        }

        /// <summary>
        /// A left-eye document whose sample i, taken at the given millisecond, looks at (i, 0)
        /// </summary>
        static IdfTxtDocument leftEyeDocument(params long[] milliseconds)
        {
            // Times are given in milliseconds and stored as ms * 1000 microseconds; sample i holds
            // X = i, Y = 0.
            return new IdfTxtDocument(new IdfHeader(), new[] { "Time", "Type", "Trial", "L POR X [px]", "L POR Y [px]" },
                milliseconds.Select((ms, i) => (IGazeDataSample)new IdfDataSample(ms * 1000, 1, new StringDouble[] { i, 0 })).ToList(),
                new List<IdfMessage>(), GazeDataColumnNames.IdfDefault);
        }

        static GazePositionCoordinates left(IGazeDataSheet sheet, int index)
        {
            sheet.GetGazePosition(index, out DateTime time, out GazePositionCoordinates l, out GazePositionCoordinates r);
            return l;
        }

        static GazePositionCoordinates right(IGazeDataSheet sheet, int index)
        {
            sheet.GetGazePosition(index, out DateTime time, out GazePositionCoordinates l, out GazePositionCoordinates r);
            return r;
        }

        [Fact]
        public void IdfExportIsReadAndSavedBack()
        {
            var doc = loadIdf();
            Assert.Equal(1280, doc.CalibrationAreaX);
            Assert.Equal(3, doc.SampleCount);
            Assert.Equal(new GazePositionCoordinates(100.5, 200), left(doc, 0));
            Assert.Equal(new GazePositionCoordinates(150, 250), right(doc, 2));
            doc.GetPupilDiameter(0, out double pupilX, out double pupilY, out double rightX, out double rightY);
            Assert.Equal(new[] { 14.5, 14, 15, 15 }, new[] { pupilX, pupilY, rightX, rightY });
            Assert.Equal(new[] { "img1.jpg", "img2.jpg" }, doc.Stimuli.Select(s => s.Name));
            // 1010000 lies between img1 at 1000000 and img2 at 1020000, and gives img1, the
            // stimulus that started before it.
            Assert.Equal("img1.jpg", doc.GetStimulus(1010000).Name);

            string saved = Path.Combine(Dir, "saved.txt");
            doc.Save(saved);
            var back = IdfTxtDocument.Load(saved, GazeDataColumnNames.IdfDefault);
            Assert.Equal(doc.Header.Lines, back.Header.Lines);
            // Samples and messages are compared by their text forms, so the round trip must write
            // values that read back to the same strings.
            Assert.Equal(doc.Samples.Select(s => s.ToString()), back.Samples.Select(s => s.ToString()));
            Assert.Equal(doc.Messages.Select(m => m.ToString()), back.Messages.Select(m => m.ToString()));
        }

        [Fact]
        public void SimpleGazeSheetIsSavedAndReadBack()
        {
            var sheet = new SimpleGazePositionsSheet(new List<SimpleGazePositionSample>
            {
                new SimpleGazePositionSample(1000, 1, new GazePositionCoordinates(10.5, 20)),
                new SimpleGazePositionSample(2000, 2, new GazePositionCoordinates(30, 40)),
            }, 1920, 1080);
            string path = Path.Combine(Dir, "sheet.idf");
            sheet.Save(path, subjectName: "S1");

            // The sheet has only left-eye columns, so the loaded document reports no right eye.
            // Trial 2 and the last time, 2000, survive as given.
            var back = IdfTxtDocument.Load(path, GazeDataColumnNames.IdfDefault, trimEndLines: true);
            Assert.Equal(1920, back.CalibrationAreaX);
            Assert.Contains("Subject:\tS1", back.Header.Lines);
            Assert.False(back.IsRightEyeGazePositionPresent);
            Assert.Equal(new GazePositionCoordinates(30, 40), left(back, 1));
            Assert.Equal(2, back.Samples[1].Trial);
            Assert.Equal(2000, back.EndTimeMicroseconds);
            // a sheet of unknown calibration area keeps it unknown when cloned
            Assert.Null(new SimpleGazePositionsSheet(new List<SimpleGazePositionSample>()).Clone().CalibrationAreaX);
        }

        [Fact]
        public void MatricesByIndexAndSmiCorrectionTransformTheGaze()
        {
            var doc = loadIdf();
            // Key 0 shifts X by 10, key 2 shifts Y by 10. Sample 0's left eye goes from (100.5,
            // 200) to (110.5, 200). Sample 1's right eye goes from (130, 230) to (130, 240), so
            // here it takes the key-2 matrix.
            doc.TransformGazePositions(new SortedDictionary<int, GazeTransformMatrix>
            {
                [0] = GazeTransformMatrix.TranslateMatrix(10, 0),
                [2] = GazeTransformMatrix.TranslateMatrix(0, 10),
            });
            Assert.Equal(new GazePositionCoordinates(110.5, 200), left(doc, 0));
            Assert.Equal(new GazePositionCoordinates(130, 240), right(doc, 1));

            string correction = WriteFile("correction.gc",
                "<GazeCorrectionChronicle>",
                " <GazeCorrectionData ApplyAtFrame='0' EyeId='EYEID_LEFTEYE' CalibrationType='C' Type='T'>",
                "  <Parameter Name='theta.x' Value='2'/><Parameter Name='theta.y' Value='0.5'/><Parameter Name='theta.z' Value='1'/>",
                "  <Parameter Name='phi.x' Value='0'/><Parameter Name='phi.y' Value='1'/><Parameter Name='phi.z' Value='-3'/>",
                " </GazeCorrectionData>",
                " <GazeCorrectionData ApplyAtFrame='0' EyeId='EYEID_RIGHTEYE' CalibrationType='C' Type='T'>",
                "  <Parameter Name='theta.x' Value='1'/><Parameter Name='theta.y' Value='0'/><Parameter Name='theta.z' Value='5'/>",
                "  <Parameter Name='phi.x' Value='0'/><Parameter Name='phi.y' Value='1'/><Parameter Name='phi.z' Value='0'/>",
                " </GazeCorrectionData>",
                " <GazeCorrectionData ApplyAtFrame='2' EyeId='EYEID_LEFTEYE' CalibrationType='C' Type='T'>",
                "  <Parameter Name='theta.x' Value='1'/><Parameter Name='theta.y' Value='0'/><Parameter Name='theta.z' Value='-40'/>",
                "  <Parameter Name='phi.x' Value='0'/><Parameter Name='phi.y' Value='1'/><Parameter Name='phi.z' Value='0'/>",
                " </GazeCorrectionData>",
                "</GazeCorrectionChronicle>");
            // The correction acts on the already translated positions. Left at frame 0: (110.5,
            // 200) gives x' = 221 + 100 + 1 = 322 and y' = 200 - 3 = 197. Right at 1: (130, 240)
            // gives (135, 240). Left at 2: (140, 250) gives (100, 250).
            doc.ApplyGazeCorrection(SmiGazeCorrectionData.Load(correction));
            // x' = 2x + 0.5y + 1, y' = y - 3 for the left eye; x' = x + 5 for the right
            Assert.Equal(new GazePositionCoordinates(322, 197), left(doc, 0));
            Assert.Equal(new GazePositionCoordinates(135, 240), right(doc, 1));
            // from frame 2 on the left eye takes its second record: x' = x - 40
            Assert.Equal(new GazePositionCoordinates(100, 250), left(doc, 2));
        }

        [Fact]
        public void PhraseIsFoundInTheColumnItStandsIn()
        {
            // The dotted "100.5" matches the value written as "100,5", and only in one row and
            // column.
            var found = Assert.Single(GazeDataSearching.FindPhraseWithinData(loadIdf(), "100.5"));
            Assert.Equal(0, found.RowIndex);
            Assert.Equal("L POR X [px]", found.ColumnName);

            // a simple sheet has no Type column before its data
            var sheet = new SimpleGazePositionsSheet(new List<SimpleGazePositionSample> { new SimpleGazePositionSample(5000, 1, new GazePositionCoordinates(7, 8.25)) });
            Assert.Equal("Y", Assert.Single(GazeDataSearching.FindPhraseWithinData(sheet, "8.25")).ColumnName);
        }

        /// <summary>
        /// Assert.Throws with a Type needs exactly that type. An unknown row type "UET" gives
        /// ArgumentException; an SMP row with one value for two position columns gives a plain
        /// Exception.
        /// </summary>
        [Theory]
        [InlineData("1000\tUET\t1\t1\t2", typeof(ArgumentException))]
        [InlineData("1000\tSMP\t1\t1", typeof(Exception))]
        public void IdfRowsOutsideTheFormatAreRefused(string row, Type expected)
        {
            string path = WriteFile("bad.txt", "Time\tType\tTrial\tL POR X [px]\tL POR Y [px]", row);
            Assert.Throws(expected, () => IdfTxtDocument.Load(path, GazeDataColumnNames.IdfDefault));
        }

        [Fact]
        public void IdfSaveKeepsTheTimeWindowAndRefusesToOverwrite()
        {
            var doc = loadIdf();
            string path = Path.Combine(Dir, "window.txt");
            // Both window ends are inclusive and keep samples at 1010000 and 1020000. img1's
            // message at 1000000 falls outside, so only img2 remains.
            doc.Save(path, microsecondsStart: 1010000, microsecondsEnd: 1020000);
            var back = IdfTxtDocument.Load(path, GazeDataColumnNames.IdfDefault);
            Assert.Equal(new long[] { 1010000, 1020000 }, back.Samples.Select(s => s.Microseconds));
            Assert.Equal("img2.jpg", Assert.Single(back.Stimuli).Name);
            // Saving again onto the now existing file throws instead of overwriting.
            Assert.Throws<Exception>(() => doc.Save(path));
        }

        [Fact]
        public void TimeLookupFindsTheNearestSampleAcrossAGapAndSmooths()
        {
            // Samples at 0, 10, 20, 30, 1000 and 1010 ms; lookups take seconds.
            var doc = leftEyeDocument(0, 10, 20, 30, 1000, 1010);
            // 21 ms is nearest to 20 ms, index 2. Below, 990 ms is nearest to 1000 ms across the
            // gap, index 4.
            doc.GetGazePosition(0.021, out int index, out GazePositionCoordinates l, out GazePositionCoordinates r);
            Assert.Equal(2, index);
            doc.GetGazePosition(0.99, out index, out l, out r);
            Assert.Equal(4, index);
            // the mean of the samples from 10 ms to 30 ms
            doc.GetGazePosition(0.03, out index, out l, out r, SmoothingType.SMA, 0.02);
            Assert.Equal(3, index);
            Assert.Equal(2, l.X, 9);
            // weights 3, 2 and 1 from the newest sample back
            doc.GetGazePosition(0.03, out index, out l, out r, SmoothingType.WMA, 0.02);
            Assert.Equal(14.0 / 6, l.X, 9);
            // a time midway between two samples gives the later one
            Assert.True(Task.Run(() => leftEyeDocument(0, 250, 500, 750, 1000).GetGazePosition(0.375, out index, out l, out r)).Wait(5000));
            Assert.Equal(2, index);
        }

        [Fact]
        public void MatricesBlendByIndexAndInvert()
        {
            var doc = leftEyeDocument(0, 10, 20, 30);
            // With LinearIndex the X shift grows from 0 at index 0 to 10 at key 2: sample 1 gets 5
            // (1 → 6), samples 2 and 3 get 10 (2 → 12, 3 → 13).
            doc.TransformGazePositions(new SortedDictionary<int, GazeTransformMatrix> { [2] = GazeTransformMatrix.TranslateMatrix(10, 0) }, InterpolationType.LinearIndex);
            // identity at 0, half way at 1, the matrix at its key 2 and after it
            Assert.Equal(new[] { 0.0, 6, 12, 13 }, Enumerable.Range(0, 4).Select(i => left(doc, i).X));
            // a key at 0 makes a one-sample interval, which takes its key's matrix or point
            foreach (var type in new[] { InterpolationType.LinearIndex, InterpolationType.LinearTime })
            {
                var keyAtZero = leftEyeDocument(0, 10, 20, 30);
                keyAtZero.TransformGazePositions(new SortedDictionary<int, GazeTransformMatrix> { [0] = GazeTransformMatrix.TranslateMatrix(10, 0), [2] = GazeTransformMatrix.TranslateMatrix(20, 0) }, type);
                // Sample 1 keeps key 0's shift, 1 → 11, not a blend toward key 2, which would give
                // 16. Samples 2 and 3 take key 2's shift of 20, for both interpolation types.
                Assert.Equal(new[] { 10.0, 11, 22, 23 }, Enumerable.Range(0, 4).Select(i => left(keyAtZero, i).X));
            }
            var points = leftEyeDocument(0, 10, 20, 30);
            // Points are not blended either: samples 0 and 1 take (5,5), samples 2 and 3 take
            // (9,9).
            points.UpdateGazePositions(new SortedDictionary<int, GazePositionCoordinates> { [0] = new GazePositionCoordinates(5, 5), [2] = new GazePositionCoordinates(9, 9) });
            Assert.Equal(new[] { 5.0, 5, 9, 9 }, Enumerable.Range(0, 4).Select(i => left(points, i).X));
            // the absent right eye's Empty position is passed back as read
            points.UpdateGazePosition(1, new GazePositionCoordinates(7, 0), right(points, 1));
            Assert.Equal(new GazePositionCoordinates(7, 0), left(points, 1));

            // A plain Dictionary filled with key 2 before key 0 is refused.
            var unordered = new Dictionary<int, GazeTransformMatrix> { [2] = new GazeTransformMatrix(), [0] = new GazeTransformMatrix() };
            Assert.Throws<Exception>(() => doc.TransformGazePositions(unordered));

            var m = new GazeTransformMatrix(new double[] { 2, 1, 3, -1, 4, 5, 0.1, 0.2, 1 });
            // Transforming and then applying the inverse returns (7, -2) to nine decimals.
            var p = m.Inverse().Transform(m.Transform(new GazePositionCoordinates(7, -2)));
            Assert.Equal(7, p.X, 9);
            Assert.Equal(-2, p.Y, 9);
        }
    }
}
