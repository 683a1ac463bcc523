using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Calnenia.API.Digital;
using Calnenia.API.Digital.Exceptions;
using Calnenia.API.Digital.Helpers;
using Calnenia.API.Digital.Models;
using Xunit;

namespace Enterprise.Tests.Part001
{
    public class DigitalDocumentTests : IDisposable
    {
        private const string TwoPagePdf = "%PDF-1.4\n1 0 obj <</Type /Catalog /Pages 2 0 R>> endobj\n"
            + "2 0 obj <</Type /Pages /Kids [3 0 R 4 0 R] /Count 2>> endobj\n"
            + "3 0 obj <</Type /Page /Parent 2 0 R>> endobj\n4 0 obj <</Type/Page /Parent 2 0 R>> endobj\n"
            + "trailer <</Root 1 0 R>>\n%%EOF\n";

        private readonly string folder = Path.Combine(Path.GetTempPath(), "part001-" + Guid.NewGuid().ToString("N"));

        public DigitalDocumentTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string WriteJpeg()
        {
            string path = Path.Combine(folder, "receipt.jpg");
            using (var bitmap = new Bitmap(16, 16))
            {
                bitmap.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }

        [Fact]
        public void FileTypeAndPageCountOfImageAndPdf()
        {
            using (var image = new DigitalDocument("023-10981-700", WriteJpeg()))
            using (var pdf = new DigitalDocument("023-10981-700", Encoding.ASCII.GetBytes(TwoPagePdf)))
            {
                Assert.Equal(eMediaType.JPG, image.FileType);
                Assert.Equal(1, image.PageCount);
                Assert.Equal(eMediaType.PDF, pdf.FileType);
                Assert.Equal(2, pdf.PageCount);
            }
        }

        [Fact]
        public void MissingOrUnknownMediaIsRefused()
        {
            string text = Path.Combine(folder, "notes.txt");
            File.WriteAllText(text, "not an image");

            Assert.Throws<DigitalMediaNotFoundException>(() => new DigitalDocument("023-10981-700", Path.Combine(folder, "none.jpg")));
            Assert.Throws<DigitalMediaKindNotFoundException>(() => new DigitalDocument("023-10981-700", text));
        }

        [Fact]
        public void ThumbnailsAreKeptPerQuality()
        {
            string path = WriteJpeg();
            using (var document = new DigitalDocument("023-10981-700", path))
            {
                byte[] small = document.GetThumbnail();
                Assert.NotEmpty(small);
                Assert.Same(small, document.GetThumbnail(eDigitalThumbnailQuality.Small));
                Assert.Equal(File.ReadAllBytes(path), document.GetThumbnail(eDigitalThumbnailQuality.NoResize));
            }
            Assert.Null(new DigitalDocument("000-00000-000", new[] { "INVOICE 1043" }).GetThumbnail(eDigitalThumbnailQuality.High));
        }

        [Fact]
        public async Task RecognitionIsRefusedWithoutTheAccessKey()
        {
            using (var document = new DigitalDocument("023-10981-700", WriteJpeg()))
            {
                var refused = await Assert.ThrowsAsync<DigitalException>(() => document.Process());
                Assert.Equal("Invalid access key", refused.Message);
                // a refused job leaves no result behind
                Assert.Throws<DigitalDocumentNotProcessed>(() => document.GetDocument());
            }
            var text = new DigitalDocument("000-00000-000", new[] { "INVOICE 1043", "TOTAL 12.40" });
            await Assert.ThrowsAsync<DigitalException>(() => text.Process(eProcessCountryCode.CY));
        }

        [Fact]
        public async Task RefusedTextRecognitionIsNotKeptAsAResult()
        {
            var text = new DigitalDocument("000-00000-000", new[] { "INVOICE 1043", "TOTAL 12.40" });
            await Assert.ThrowsAsync<DigitalException>(() => text.Process(eProcessCountryCode.CY));

            // a second call processes again instead of answering an empty result
            await Assert.ThrowsAsync<DigitalException>(() => text.Process(eProcessCountryCode.CY));
            Assert.Throws<DigitalDocumentNotProcessed>(() => text.GetDocument(eProcessCountryCode.CY));
        }

        [Fact]
        public void ConfigurationIsSavedButReadOnlyWithTheAccessKey()
        {
            string path = Path.Combine(folder, "config.json");
            ConfigHelper.SaveConfigurationJson(path, "{\"ConfigId\":7}");

            Assert.Equal("{\"ConfigId\":7}", File.ReadAllText(path));
            Assert.Throws<DigitalException>(() => ConfigHelper.LoadConfigurationModel(path));
            Assert.Throws<DigitalException>(() => ConfigHelper.LoadConfigurationJson(eProcessCountryCode.GR));
        }

        [Fact]
        public void EngineVersionIsReadFromTheEngineFile()
        {
            Assert.Matches(new Regex(@"^\d+\.\d+\.\d+\.\d+$"), DigitalDocument.DigitalVersion);
        }
    }
}
