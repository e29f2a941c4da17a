/*
 * Integration tests that wire the real file system and the SSMS state module into an Autofac
 * container, resolve IRgModel, and check what Status returns or throws for a project folder. Each
 * test works inside its own temporary folder and builds its git history by running the git command
 * line there. The second test swaps in a locator that points at a chosen folder, so it can control
 * where the tool executable does or does not exist.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Threading.Tasks;
using Autofac;
using Xunit;
using ZalriLio.Versioning.Client.VsShell.Ssms.State.Container;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State.Tests
{
    public class RgModelTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own fresh temporary
        /// folder. Dispose removes that folder recursively.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public async Task StatusReportsThePendingChangesOfAProjectFolder()
        {
            Git("init", "-q");
            File.WriteAllText(Path.Combine(_folder, "edited.sql"), "select 1");
            File.WriteAllText(Path.Combine(_folder, "deleted.sql"), "select 2");
            Git("add", ".");
            // The -c options supply a committer identity, so the commit works even where git has
            // no user configured.
            Git("-c", "user.name=test", "-c", "user.email=test@example.com", "commit", "-q", "-m", "first");
            File.AppendAllText(Path.Combine(_folder, "edited.sql"), " + 1");
            File.Delete(Path.Combine(_folder, "deleted.sql"));
            File.WriteAllText(Path.Combine(_folder, "new.sql"), "select 3");

            var changes = await BuildContainer().Resolve<IRgModel>().Status(_folder);

            // Each list is expected to hold exactly one path, relative to the project folder.
            Assert.Equal(new[] { "new.sql" }, changes.Added);
            Assert.Equal(new[] { "edited.sql" }, changes.Modified);
            Assert.Equal(new[] { "deleted.sql" }, changes.Deleted);
        }

        [Fact]
        public async Task TheToolIsLookedForInStateThenInTheLegacyFolder()
        {
            Git("init", "-q");
            // The tool paths below are siblings of this folder, under State and
            // SqlChangeAutomationState.
            var assemblyFolder = Directory.CreateDirectory(Path.Combine(_folder, "Assembly")).FullName;
            var stateTool = Path.Combine(_folder, "State", "rg-model.exe");
            var legacyTool = Path.Combine(_folder, "SqlChangeAutomationState", "rg-model.exe");
            var standIn = Path.Combine(AppContext.BaseDirectory, "..", "State", "rg-model.exe");
            var rgModel = BuildContainer(builder => builder.RegisterInstance(new FolderAssemblyLocator(assemblyFolder)).As<IAssemblyLocator>())
                .Resolve<IRgModel>();

            Directory.CreateDirectory(Path.GetDirectoryName(legacyTool));
            File.Copy(standIn, legacyTool);
            Assert.NotNull(await rgModel.Status(_folder));

            Directory.CreateDirectory(Path.GetDirectoryName(stateTool));
            File.Copy(standIn, stateTool);
            // Emptying the legacy copy means this second Status call can only succeed if the tool
            // in State is picked first.
            File.WriteAllText(legacyTool, "");
            Assert.NotNull(await rgModel.Status(_folder));

            File.Delete(stateTool);
            File.Delete(legacyTool);
            // With neither copy present, the lookup is expected to fail with
            // FileNotFoundException.
            await Assert.ThrowsAsync<FileNotFoundException>(() => rgModel.Status(_folder));
        }

        [Fact]
        public async Task ABlankProjectFolderIsRejected()
        {
            // A whitespace-only path is expected to be rejected as an argument error.
            await Assert.ThrowsAsync<ArgumentException>(() => BuildContainer().Resolve<IRgModel>().Status(" "));
        }

        private static IContainer BuildContainer(Action<ContainerBuilder> registerAfterModule = null)
        {
            var builder = new ContainerBuilder();
            builder.RegisterType<FileSystem>().As<IFileSystem>();
            builder.RegisterModule<SsmsStateModule>();
            // This runs after the module, so Autofac's last-registration-wins rule lets it
            // override the module's registrations, such as IAssemblyLocator.
            registerAfterModule?.Invoke(builder);
            return builder.Build();
        }

        private void Git(params string[] arguments)
        {
            var startInfo = new ProcessStartInfo("git") { WorkingDirectory = _folder };
            foreach (var argument in arguments)
                startInfo.ArgumentList.Add(argument);
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                // A non-zero git exit fails the test during setup.
                Assert.Equal(0, process.ExitCode);
            }
        }

        private sealed class FolderAssemblyLocator : IAssemblyLocator
        {
            private readonly string _folder;

            public FolderAssemblyLocator(string folder)
            {
                _folder = folder;
            }

            public string GetCurrentDirectory()
            {
                return _folder;
            }
        }
    }
}
