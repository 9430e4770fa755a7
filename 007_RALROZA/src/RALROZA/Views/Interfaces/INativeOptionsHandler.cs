/*
 * Declares one platform hook that switches full-screen mode on or off from a flag.
 */
namespace RALROZA.Views.Interfaces;

public interface INativeOptionsHandler
{
    void ToggleFullScreen(bool isFullScreen);
}
