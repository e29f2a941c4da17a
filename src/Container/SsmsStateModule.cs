/*
 * Registers the state-reading services with Autofac, mapping each concrete type to its interface
 * so constructors receive them by injection.
 */
using Autofac;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State.Container
{
    public class SsmsStateModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // No lifetime is set, so Autofac's default of a new instance per resolve applies.
            builder.RegisterType<RgModel>().As<IRgModel>();
            builder.RegisterType<RgModelRunner>().As<IRgModelRunner>();
            builder.RegisterType<FileLocator>().As<IFileLocator>();
            builder.RegisterType<ProcessRunner>().As<IProcessRunner>();
            builder.RegisterType<AssemblyLocator>().As<IAssemblyLocator>();
        }
    }
}
