/*
 * Parameterless callback that LinesGameHttp.Send runs only after a successful reply.
 */
namespace WelroTro.HttpCommand
{
    public delegate void CommandDelegate();
}
