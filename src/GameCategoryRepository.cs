using System;
using System.Collections.Generic;

/// <summary>
/// Repository of the game categories, filled in memory at start-up. Every game is in one
/// category, and a category holds at most 5 games (one row of thumbs).
/// </summary>
public class GameCategoryRepository : EntityRepository<GameCategory> {

  public GameCategoryRepository () : base() {}

  /// <summary>
  /// Gets the singleton instance of repository.
  /// </summary>
  /// <returns>Repository instance.</returns>
  public static new GameCategoryRepository GetInstance () {
    return (GameCategoryRepository) EntityRepository<GameCategory>.instance;
  }

  public override void Initialize () {
    base.Initialize();

    AddCategory("Pointing", "Balloons", "Cocoons", "Flowers", "Suns", "Torches");
    AddCategory("Reaction", "Astronaut", "Bombs", "HungryFish", "Monsters", "Scarecrow");
    AddCategory("Tracking", "Butterfly", "CityCar", "FollowTheStars", "Race");
    AddCategory("Searching", "Gears", "Lemurs", "Stars", "SurpriseEgg");
    AddCategory("Thinking", "Cleaning", "Memory", "Puzzles");
  }

  protected void AddCategory (String categoryId, params String[] gameIds) {
    GameCategory category = new GameCategory();
    SetEntityField(category, "id", categoryId);
    SetEntityField(category, "gameIds", new List<String>(gameIds));
    Add(category);
  }
}
