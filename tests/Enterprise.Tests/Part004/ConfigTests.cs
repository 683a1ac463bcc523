using System;
using System.IO;
using Fenvovia.Libs.Base.Config;
using Fenvovia.Libs.Base.Helpers.SecondMonitor;
using Fenvovia.Libs.Config;
using Xunit;

namespace Enterprise.Tests.Part004
{
    /// <summary>
    /// Config items saved and read back through poConfig&lt;T&gt; (each test in its own sub folder, removed afterwards)
    /// </summary>
    public class ConfigTests
    {
        private static poConfig<T> CreateConfig<T>(out string folder) where T : poConfigItem
        {
            var config = poConfigFactory.Instance.Create<T>();
            config.SubFolder = "test-" + Guid.NewGuid().ToString("N");
            folder = Path.GetDirectoryName(config.FileName("x"));
            return config;
        }

        [Fact]
        public void PlainItemIsSavedAsXmlAndReadBack()
        {
            string folder;
            var config = CreateConfig<poSecondMonitorCfg>(out folder);
            try
            {
                var item = config.GetOrCreateAndSave("data");
                Assert.Equal("net.pipe://localhost/pylonsecondmonitor/instance", item.ClientURL);
                item.Active = true;
                item.SlideTimeout = 1234;
                config.Save(item);

                string fileName = config.FileName("data");
                Assert.False(poConfigFactory.IsEncryptedFile(fileName));
                Assert.Contains("<SlideTimeout>1234</SlideTimeout>", File.ReadAllText(fileName));

                var read = config.Get("data");
                Assert.True(read.Active);
                Assert.Equal(1234, read.SlideTimeout);
                Assert.Null(config.Get("missing"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void EncryptedItemIsUnreadableOnDiskAndReadBack()
        {
            string folder;
            var config = CreateConfig<poFileServerConfigItem>(out folder);
            try
            {
                Assert.True(config.IsEncrypted);
                var item = config.Create("data");
                item.Username = "ftpuser";
                item.Password = "Secret-Pass-42";
                config.Save(item);

                string fileName = config.FileName("data");
                Assert.True(poConfigFactory.IsEncryptedFile(fileName));
                Assert.DoesNotContain("Secret-Pass-42", File.ReadAllText(fileName));

                var read = config.Get("data");
                Assert.Equal("ftpuser", read.Username);
                Assert.Equal("Secret-Pass-42", read.Password);

                // a damaged file is not read (poConfig logs it and returns null)
                var bytes = File.ReadAllBytes(fileName);
                bytes[bytes.Length - 1] ^= 0xFF;
                File.WriteAllBytes(fileName, bytes);
                Assert.Null(config.Get("data"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ItemsWithAliasesAreFoundByAliasAndSaveListRemovesTheOthers()
        {
            string folder;
            var config = CreateConfig<poWorkArea>(out folder);
            try
            {
                var main = config.Create("Main");
                main.ServerAddress = "http://127.0.0.1:7001/";
                config.Save(main);
                var backup = config.Create("Backup");
                config.Save(backup);
                Assert.Equal(2, config.GetList().Count);

                var read = config.Get("Main");
                Assert.Equal(main.CfgID, read.CfgID);
                Assert.Equal("http://127.0.0.1:7001/", read.ServerAddress);

                config.SaveList(new System.Collections.Generic.List<poWorkArea> { read });
                var left = config.GetList();
                Assert.Single(left);
                Assert.Equal("Main", left[0].CfgAliasFileName);
                Assert.False(File.Exists(config.FileName(backup.CfgFileName)));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
