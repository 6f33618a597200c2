// Stand-in for Google Play Games services (Prime31 plug-in): sign-in, the leaderboard, events and
// the quests set up on the service's console. Sign-in and quest completions answer on a later
// frame; event counts made while signed out are sent at the next sign-in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class PlayGameServices
	{
		public static event Action<string> authenticationSucceededEvent;
		/// <summary>The quest's name and its coin reward.</summary>
		public static event Action<string, int> questCompletedEvent;

		private class Quest
		{
			public string name, eventId;
			public int target, reward;
			public bool completed;
		}

		private static readonly Quest[] quests =
		{
			new Quest { name = "Road Rage", eventId = "YOUR_CARS_EVENT_ID", target = 10, reward = 100 },
			new Quest { name = "Combo Master", eventId = "YOUR_COMBOS_EVENT_ID", target = 5, reward = 150 },
			new Quest { name = "Tank Buster", eventId = "YOUR_TANKS_EVENT_ID", target = 5, reward = 250 },
		};

		private static bool signedIn;
		private static readonly Dictionary<string, int> events = new Dictionary<string, int>();
		private static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void attemptSilentAuthentication()
		{
			authenticate();
		}

		/// <summary>
		/// Here sign-in always succeeds one frame later, with the id "player". The real service can
		/// fail, or the user can cancel it.
		/// </summary>
		public static void authenticate()
		{
			PlayerLoop.Later(() =>
			{
				signedIn = true;
				PlayerLoop.Print("PlayGameServices: signed in");
				if (authenticationSucceededEvent != null)
					authenticationSucceededEvent("player");
				checkQuests();
			});
		}

		public static void signOut()
		{
			signedIn = false;
			PlayerLoop.Print("PlayGameServices: signed out");
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void submitScore(string leaderboardId, long score, string tag)
		{
			if (!signedIn)
				return;
			if (!scores.ContainsKey(leaderboardId) || score > scores[leaderboardId])
				scores[leaderboardId] = score;
			PlayerLoop.Print("PlayGameServices: score " + score + " submitted");
		}

		/// <summary>
		/// This stub prints the best stored score, where the real call opens the leaderboard
		/// screen.
		/// </summary>
		public static void showLeaderboard(string leaderboardId)
		{
			PlayerLoop.Print("PlayGameServices: leaderboard " + leaderboardId + ": " + (scores.ContainsKey(leaderboardId) ? "player " + scores[leaderboardId] : "no scores"));
		}

		public static void showQuestList()
		{
			foreach (Quest q in quests)
				PlayerLoop.Print("PlayGameServices: quest " + q.name + " " + Math.Min(count(q.eventId), q.target) + "/" + q.target + " (" + q.reward + " coins)" + (q.completed ? " completed" : ""));
		}

		public static void incrementEvent(string eventId, int steps)
		{
			events[eventId] = count(eventId) + steps;
			if (signedIn)
				checkQuests();
		}

		private static int count(string eventId)
		{
			return events.ContainsKey(eventId) ? events[eventId] : 0;
		}

		private static void checkQuests()
		{
			foreach (Quest q in quests)
			{
				if (q.completed || count(q.eventId) < q.target)
					continue;
				q.completed = true;
				Quest done = q;
				PlayerLoop.Later(() =>
				{
					PlayerLoop.Print("PlayGameServices: quest " + done.name + " completed");
					if (questCompletedEvent != null)
						questCompletedEvent(done.name, done.reward);
				});
			}
		}
	}
}
