/*
 * Holds fixed game data as static arrays: dialogue shown at mission start and end for two sets of
 * missions, the car display order, loading tips, world names and game-over messages. It also holds
 * a few shared values, such as the chosen car color and wheel offset. Entries are looked up by
 * position, so the order of each array is part of its meaning.
 */
using UnityEngine;

public class GameVariables
{
    public static bool isReadyForAppStore = false;
    /// <summary>
    /// Each of the four dialogue arrays holds 15 lines, valid indices 0 to 14; keeping them the
    /// same length keeps one shared index valid in all four.
    /// </summary>
    public static string[] levelStartDialogue = {	"Let's get started John!",
													"Try and follow me John.",
													"Final Test John!",
													"Cops are all over the place, get me another evidence and John Good luck!",
													"Get the point on your gps fast! Reach here in time.",
													"Good now hit the guy in this car..He will lead us to bigger things.",
													"Leave this guy we last captured, at a safe place.",
													"The guy we caught gave us valuable information. Reach destination fast.",
													"Another Valuable asset. Get him John.",
													"Your life is in danger John, crooked cops are looking for you. Get to the safe place fast.",
													"Shit they are onto us. Leave and get to a safe place now John",
													"I have Lana now John and you cant help her..",
													"I have to meet this guy who works for Valihini as he can lead me to Lana's location",
													"He is getting away! I can get him. I have to save Lana",
												    "Drop these goods as much as possible. Good luck."};

    public static string[] levelEndDialogue = {		"Woah! You are a born Driver",
													"You are getting good at this!",
													"Brilliant John, Now you will be able to take your revenge.",
													"You made it alive! Congratulations",
													"Thank god you made it.",
													"Great! he will prove to be a great asset.",
													"Good now FBI can handle the case. ",
													"Great John we are on the right track now.",
													"Great keep up the good work.Now the crime is going to go down.",
													"Now sit tight John I will see what I can do.",
													"We are being followed John. Valihini knows about our location. ",
													"She was in another car John.. Now You can never catch me..Muhahaha",
													"Lana is being taken away. I need to save her.",
													"Thanks so much John for now I will hide somewhere safe before you get to Valihini. ",
												    "Chase Mission."};

    public static string[] levelTwoStartDialogue = {	"I have to reach plaza if I want information to get Valihini.",
														"More deals to crack before I reach Valihini.",
														"I am coming for you John!!",
														"Valihini is taking off..this is my only chance to get him",
														"Valihini's men are furious over his arrest. I better run from here.",
														"I have to get out of this area before these crooked cops get me.",
														"They have blocked my only exit. I really have to drive my best here.",
														"They are all over the place. I would need greater speed here.",
														"I have to reach Lana she is back in the city.",
														"I got the guy who was tipping about you in the whole mafia!",
														"He ratted me out last time Lana, I need to change my place fast.",
														"I have to get this guy He is one of the mafia's",
														"He is another major politician , he cannot get away from me now.",
														"He is the last guy left now..",
													    "Take down as many enemy cars as possible. Good Luck."};

	public static string[] levelTwoEndDialogue = {		"This city is under a curfew I guess. Better get it done fast",
														"Done nice and smooth.",
														"Phew! I managed to escape.",
														"I got you Valihini and now I will take down all your men one by one.",
														"Phew I made it.",
														"Its not over yet!",
														"I am still not out yet.",
														"I hope I am safe now.",
														"Lets go Lana, this city is going crazy after Valhinis arrest.",
														"Now sleep with the crabs!",
														"Great John you made it out of there.",
														"Great now only two left",
														"Job done Lana now the last guy of the lot.",
														"Finally its all over. The city is safe from these criminals.",
													    "Chase Mission."};

	/// <summary>
	/// Shared defaults of white and no offset, which other scripts can overwrite at run time.
	/// </summary>
	public static Color gvCarColor = Color.white;
	public static float gvWheelOffset = 0f;
	/// <summary>
	/// The two arrays run in step: each number in carSequenceIndex matches the digits of the name
	/// at the same position, for example "Car12" and 12 at position 9. Reordering one without the
	/// other mismatches names and numbers.
	/// </summary>
	public static string[] carSequence = {"Car07", "Car04", "Car02", "Car06", "Car01", "Car03", "Car05", "Car08", "Car09", "Car12", "Car10", "Car11", "Car13", "Car14" };
	/// <summary>
	/// Values are one-based car numbers from 1 to 14, each used once.
	/// </summary>
	public static int[] carSequenceIndex = {7, 4, 2, 6, 1, 3, 5, 8, 9, 12, 10, 11, 13, 14};

	/// <summary>
	/// Five tips, at indices 0 to 4.
	/// </summary>
	public static string[] loadingHints = {"Tip: Feeling slow? Upgrade your car's speed in garage.",
											"Tip: Get 3 stars in each level to unlock cars!",
											"Tip: Counter-steer when taking turns to maintain speed.",
											"Tip: Endless Cops chase in Dropout missions!",
											"Tip: Attack the enemy car sideways for maximum damage!"};

	/// <summary>
	/// Three world names; the last one ends with a space.
	/// </summary>
	public static string[] worldName = {"Shelter Island City", "Motor Desert Town", "Motorcar Haven City "};

	/// <summary>
	/// Three messages, one of which gameOverTextIndex selects.
	/// </summary>
	public static string[] gameOverTexts = {"YOU RAN OUT OF TIME.", "YOU GOT WASTED.", "TARGET CAR REACHED ITS DESTINATION."};

	/// <summary>
	/// Starts at -1, outside the 0 to 2 range of gameOverTexts, so no message is selected until it
	/// is set.
	/// </summary>
	public static int gameOverTextIndex = -1;
}
