/*
 * Pairs a command string with a flag recording whether it has been received.
 */
namespace ConnectOBJ
{
	public struct UserCommand
	{
		public string Command; 
		public bool HaveReceive;
	}
}
