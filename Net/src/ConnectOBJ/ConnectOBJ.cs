/*
 * Declares two parameterless delegate types used to signal a connect and a disconnect.
 */
namespace ConnectOBJ
{
    public delegate void ConnectEvent();
    public delegate void DisConnectEvent();
}
