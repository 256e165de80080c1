using System;

/// <summary>
/// Repository of the games, filled in memory at start-up. Ids are stored in preferences and
/// journal records, so they must never change.
/// </summary>
public class GameRepository : EntityRepository<Game> {

  protected static readonly String[] GAME_IDS = {
    "Astronaut", "Balloons", "Bombs", "Butterfly", "CityCar", "Cleaning", "Cocoons",
    "Flowers", "FollowTheStars", "Gears", "HungryFish", "Lemurs", "Memory", "Monsters",
    "Puzzles", "Race", "Scarecrow", "Stars", "Suns", "SurpriseEgg", "Torches"
  };

  public GameRepository () : base() {}

  /// <summary>
  /// Gets the singleton instance of repository.
  /// </summary>
  /// <returns>Repository instance.</returns>
  public static new GameRepository GetInstance () {
    return (GameRepository) EntityRepository<Game>.instance;
  }

  public override void Initialize () {
    base.Initialize();

    foreach (String gameId in GAME_IDS) {
      Game game = new Game();
      SetEntityField(game, "id", gameId);
      Add(game);
    }
  }
}
