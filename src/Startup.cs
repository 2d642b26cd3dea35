/*
 * OWIN startup class whose Configuration method adds no middleware, so the pipeline is left
 * unchanged.
 */
using Microsoft.Owin;
using Owin;
 

namespace StackTutorial
{
    public partial class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            
        }
    }
}
