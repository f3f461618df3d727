// A test a job of ../shared/jobs.md, played through the host.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Engine and game state are static and shared, so the assembly turns off parallel tests.
/// </summary>
public class GameTests {

	/// <summary>
	/// Resets every static the game keeps between scenes, and clears all objects, including kept
	/// ones, so each test starts fresh. It then loads the scene and plays the lines.
	/// </summary>
	static void Play(string scene, params string[] lines) {
		GameManager.lunchMenu = GameManager.GameOver = false;
		GameManager.currentLevel = 1;
		GameManager.currentScore = GameManager.highScore = 0;
		PlayeMovementScript.deaths = 4;
		PlayeMovementScript.canDie = true;
		Engine.quit = false;
		Engine.objects.Clear();
		Program.Setup();
		Engine.Load(scene);
		Run(lines);
	}

	static void Run(params string[] lines) {
		foreach (var line in lines) Program.Run(line);
	}

	/// <summary>
	/// Holds what the last frame's OnGUI drew, joined by "|".
	/// </summary>
	static string Shown => string.Join("|", Engine.screen);

	static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

	[Fact]
	public void SplashShowsLoadingThenOpensTheMenu() {
		// 95 frames is still under the splash's 2 seconds; 0.2 more (10 frames) passes it.
		Play("Splash", "wait 1.9");
		Assert.Equal("LOADING...", Shown);
		Run("wait 0.2");
		Assert.Equal("main_menu", Engine.scene);
	}

	[Fact]
	public void PlayResetsTheGameAndOpensLevel1WithFourHearts() {
		// One frame of 0.02 s is enough to draw the menu.
		Play("main_menu", "wait 0.02");
		Assert.Equal("[Play]|[Quit]|Version 1.0", Shown);
		GameManager.GameOver = true;
		PlayeMovementScript.deaths = 1;
		GameManager.currentLevel = GameManager.currentScore = 5;
		Run("click Play", "wait 0.02");
		Assert.Equal("Level1", Engine.scene);
		Assert.Equal((false, 1, 0), (GameManager.GameOver, GameManager.currentLevel, GameManager.currentScore));
		Assert.Equal("heart|heart|heart|heart", Shown);
	}

	[Theory]
	[InlineData("main_menu", "", "click Quit")]
	[InlineData("Level1", "Player", "Escape")]
	[InlineData("Level1", "GameManager", "Escape")]
	public void QuitEndsTheProgram(string scene, string removedTag, string line) {
		Play(scene);
		// In the level rows, the Player or the GameManager object is removed first. Escape must
		// still quit either way.
		Engine.objects.RemoveAll(o => o.tag == removedTag);
		Run(line);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void CheatCodes() {
		// "C" opens the cheat field. The test expects a wrong code to change nothing and to leave
		// the field empty ("_").
		Play("main_menu", "C", "type nope", "click Cheat", "wait 0.02");
		Assert.Equal("main_menu", Engine.scene);
		Assert.True(PlayeMovementScript.canDie);
		Assert.Equal("[Play]|[Quit]|Version 1.0|_|[Cheat]", Shown);
		Run("type Ghost", "click Cheat");
		Assert.False(PlayeMovementScript.canDie);
		Assert.EndsWith("Cheat Active!!", Shown);
		// The "Cheat Active!!" notice must be gone after 1.1 s.
		Run("wait 1.1");
		Assert.EndsWith("[Cheat]", Shown);
		PlayeMovementScript.canDie = GameManager.GameOver = true;
		PlayeMovementScript.deaths = 0;
		GameManager.currentScore = 5;
		// "Level7" as a code must jump to that level with the score reset to 0.
		Run("type ghost", "click Cheat", "type Level7", "click Cheat", "wait 0.02");
		Assert.Equal("Level7", Engine.scene);
		Assert.Equal((7, 0), (GameManager.currentLevel, GameManager.currentScore));
		Assert.Equal("", Shown);
	}

	[Fact]
	public void ArrowsPushTheBallWhileUnderMaxSpeed() {
		Play("Level1", "RightArrow 1");
		Assert.InRange(Find("Ball").GetComponent<Rigidbody>().velocity.x, 5, 5.2f);
	}

	[Theory]
	[InlineData(true, "RightArrow 2", 3)]
	[InlineData(false, "RightArrow 2", 4)]
	[InlineData(true, "DownArrow 0.4", 3)]
	[InlineData(false, "LeftArrow 2", 3)]
	[InlineData(true, "Alpha1", 3)]
	public void EnemiesFallsAndKey1CostALife(bool canDie, string line, int deaths) {
		// Each row sets canDie and plays one line. Rolling right into the patrol costs a life only
		// when canDie is set. Down arrow for 0.4 s reaches the trap. Rolling left off the floor's
		// edge costs a life even with canDie off. Alpha1 costs a life but leaves no particle.
		Play("Level1");
		PlayeMovementScript.canDie = canDie;
		Run(line);
		Assert.Equal(deaths, PlayeMovementScript.deaths);
		Assert.Equal(deaths == 3 && line != "Alpha1", Find("DeathParticle") != null);
		// After each row the ball ends above y 0, so it is not left falling.
		Assert.True(Find("Ball").transform.position.y > 0);
	}

	[Theory]
	[InlineData(5, 5)]
	[InlineData(1, 3)]
	public void GameOverKeepsTheHighScoreAndOpensDeathScreen(int score, int highScore) {
		Play("Level1");
		GameManager.currentScore = score;
		GameManager.highScore = 3;
		PlayeMovementScript.deaths = 1;
		// With one life left, Alpha1 ends the game. The high score becomes the larger of the score
		// and the old 3.
		Run("Alpha1", "wait 0.1");
		Assert.Null(GameObject.FindWithTag("GameManager"));
		Assert.Equal("Score: 1|Highest Score: " + highScore + "|[Go To Menu]", Shown);
		Run("click Go To Menu");
		Assert.Equal("main_menu", Engine.scene);
	}

	[Theory]
	[InlineData(1, "Level2", 2, 1)]
	[InlineData(8, "Won", 8, 0)]
	public void GoalOpensTheNextLevel(int level, string next, int nextLevel, int score) {
		Play("Level" + level);
		GameManager.currentLevel = level;
		PlayeMovementScript.canDie = false;
		// canDie is off so the patrol cannot stop the ball. Rolling right for 3 s reaches the goal
		// at x 12.
		Run("wait 1.5", "RightArrow 3");
		Assert.Equal(next, Engine.scene);
		Assert.Equal(nextLevel, GameManager.currentLevel);
		Assert.Equal(score, GameManager.currentScore);
		// After level 8 the game opens Won and keeps level 8. canDie is set back to true.
		Assert.Equal(level == 8, PlayeMovementScript.canDie);
		Assert.NotNull(GameObject.FindWithTag("GameManager"));
	}

	[Theory]
	[InlineData(1, 3)]
	[InlineData(9, 9)]
	public void WonKeepsOnlyABeatenHighScore(int highScore, int kept) {
		Play("Won");
		GameManager.currentScore = 3;
		GameManager.highScore = highScore;
		Run("wait 0.02");
		Assert.Equal("High Score:" + kept + "|Your Score:3|[Continue]", Shown);
		Assert.Equal(kept, GameManager.highScore);
		Run("click Continue");
		Assert.Equal("main_menu", Engine.scene);
	}

	[Fact]
	public void EnemyPatrolsBetweenItsPoints() {
		Play("Level1");
		var enemy = Find("Enemy").transform;
		// Moved off its route on purpose, the enemy must come back to x 6 and move between z -3
		// and 3. The checks round to 2 and then 0 decimals.
		enemy.position = new Vector3(0, 5, 0);
		Run("wait 1");
		Assert.Equal(6, enemy.position.x);
		Assert.Equal(-1, enemy.position.z, 2);
		Run("wait 3.5");
		Assert.Equal(0, enemy.position.z, 0);
		Run("wait 3.5");
		Assert.Equal(1, enemy.position.z, 0);
	}

	[Fact]
	public void TrapPlaysAtStartAndEveryThreeSeconds() {
		// The trap plays once at start and again by 3.1 s.
		Play("Level1", "wait 2.9");
		var trap = Find("Trap").GetComponent<Animation>();
		Assert.Equal(1, trap.plays);
		Run("wait 0.2");
		Assert.Equal(2, trap.plays);
	}

	[Fact]
	public void DeathParticleGoesAfterItsLifeTime() {
		// 1.4 s right meets the patrol and leaves a death particle. The particle must be gone a
		// second later.
		Play("Level1", "RightArrow 1.4");
		Assert.NotNull(Find("DeathParticle"));
		Run("wait 1");
		Assert.Null(Find("DeathParticle"));
	}

	[Fact]
	public void ALevelOpenedFirstSendsTheGameToTheMenuOnce() {
		// With lunchMenu set, a level opened first goes to the menu and drops the GameManager.
		// Play must then open Level1 without being sent back.
		Play("Level3");
		GameManager.lunchMenu = true;
		Run("wait 0.04");
		Assert.Equal("main_menu", Engine.scene);
		Assert.Null(GameObject.FindWithTag("GameManager"));
		Run("click Play", "wait 0.1");
		Assert.Equal("Level1", Engine.scene);
	}
}
