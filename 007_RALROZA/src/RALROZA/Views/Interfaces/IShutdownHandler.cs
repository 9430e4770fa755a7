/*
 * Declares a single hook that a platform implements to carry out shutdown.
 */
namespace RALROZA.Views.Interfaces
{
    public interface IShutdownHandler
    {
        void ExecuteShutdown();
    }
}
