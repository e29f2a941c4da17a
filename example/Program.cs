using System;
using System.IO.Abstractions;
using System.Threading.Tasks;
using Autofac;
using Newtonsoft.Json;
using ZalriLio.Versioning.Client.VsShell.Ssms.State.Container;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State.Example
{
    /// <summary>
    /// Does the caller's part: registers IFileSystem and the module, then prints the pending
    /// changes of the project folder given as the first argument.
    /// </summary>
    internal static class Program
    {
        private static async Task Main(string[] args)
        {
            var builder = new ContainerBuilder();
            builder.RegisterType<FileSystem>().As<IFileSystem>();
            builder.RegisterModule<SsmsStateModule>();
            using (var container = builder.Build())
            {
                var changes = await container.Resolve<IRgModel>().Status(args[0]);
                Console.WriteLine(JsonConvert.SerializeObject(changes, Formatting.Indented));
            }
        }
    }
}
