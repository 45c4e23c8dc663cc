// What the platform part of the game-server stand-in keeps: the HTTP port, which the lobby's S3 root (the image server) names.
namespace GameServer
{
	public partial class State
	{
		public int HttpPort;
	}
}
