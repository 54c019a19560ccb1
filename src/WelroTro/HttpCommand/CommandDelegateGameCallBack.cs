/*
 * Callback told whether a game action, such as a purchase, succeeded.
 */
namespace WelroTro.HttpCommand
{
    public delegate void CommandDelegateGameCallBack(bool isSuccess);
}
