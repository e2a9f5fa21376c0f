/*
 * Base for command sets bound to one component host given at construction; CloseWindow asks that
 * host's context to schedule a close.
 */
namespace Calbedex.Plugins.Core.Shared.Services
{
    internal abstract class AbstractServiceCommand : ServiceCommands
    {
        private readonly ComponentHostBase _host;

        protected AbstractServiceCommand(ComponentHostBase host)
        {
            _host = host;
        }

        public void CloseWindow(bool refreshParent = false)
        {
            _host.GetContext().ScheduleClose();
        }
    }
}
