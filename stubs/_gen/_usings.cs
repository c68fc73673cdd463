global using UnityEngine.SocialPlatforms;
global using GooglePlayGames.BasicApi;
