// The games the player may switch to ("switchGames" of a play-field message).
using System.Collections.Generic;
using SimpleJSON;
using GarsaVik.GameData;

namespace GarsaVik.GamePlay
{
    public class Game
    {
        private List<UserGame> userGames;

        public Game()
        {
        }

        public List<UserGame> UserGames { get { return userGames; } set { userGames = value; } }

        /// <summary>
        /// Returns null for null input; "switchGames" is an array of user games.
        /// </summary>
        public static Game JSONToGame(string jsonData)
        {
            Game game = null;
            if (jsonData == null)
            {
                return game;
            }
            JSONNode node = JSONNode.Parse(jsonData);
            if (node != null)
            {
                game = new Game();
                game.UserGames = new List<UserGame>();
                JSONArray arr = node.AsArray;
                if (arr != null)
                {
                    foreach (JSONNode ug in arr)
                    {
                        game.UserGames.Add(UserGame.JSONToUserGame(ug.ToString()));
                    }
                }
            }
            return game;
        }
    }
}
