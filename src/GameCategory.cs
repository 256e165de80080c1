using System;
using System.Collections.Generic;

/// <summary>
/// A named group of games shown as one panel of the game list.
/// </summary>
public class GameCategory : Entity {

  protected List<String> gameIds = new List<String>();

  public GameCategory () {
  }

  /// <summary>
  /// A #Key# marker built from the id alone.
  /// </summary>
  public String GetTitle () {
    return "#" + id + "#";
  }

  /// <summary>
  /// The category's games in order, as the shared instances of the game repository.
  /// </summary>
  public virtual List<Game> GetGames () {
    List<Game> games = new List<Game>();
    foreach (String gameId in gameIds) {
      games.Add(GameRepository.GetInstance().FindById(gameId));
    }

    return games;
  }
}
