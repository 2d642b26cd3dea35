// Stand-in for Ninject.Web.Common, which no registry here serves: only the members that App_Start/NinjectWebCommon.cs uses.
using System;
using System.Web;
using Ninject.Activation.Caching;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            // This stub only stores the kernel the callback returns; the real Bootstrapper also
            // starts the kernel's HTTP application plugins here and stops them in ShutDown.
            kernel = createKernelCallback();
        }

        public void ShutDown()
        {
            if (kernel != null)
            {
                kernel.Dispose();
                kernel = null;
            }
        }
    }

    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            foreach (var module in new Bootstrapper().Kernel.GetAll<IHttpModule>())
            {
                module.Init(context);
            }
        }

        public void Dispose()
        {
        }
    }

    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        private readonly Func<IKernel> kernelFactory;

        public HttpApplicationInitializationHttpModule(Func<IKernel> kernelFactory)
        {
            this.kernelFactory = kernelFactory;
        }

        public void Init(HttpApplication context)
        {
            kernelFactory().Inject(context);
        }

        public void Dispose()
        {
        }
    }

    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            context.EndRequest += (sender, e) => new Bootstrapper().Kernel.Components.Get<ICache>().Clear(HttpContext.Current);
        }

        public void Dispose()
        {
        }
    }
}
