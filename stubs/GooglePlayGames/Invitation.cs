// Stand-in for the Google Play Games plug-in: a multiplayer invitation; nothing reads its members.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}
