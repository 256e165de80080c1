using System;
using UnityEngine;
using SmartLocalization.Editor;

/// <summary>
/// One of the games. Everything follows from the id, the prefix of the game's controller name
/// (SunsGameController: "Suns").
/// </summary>
public class Game : Entity {

  public Game () {
  }

  /// <summary>
  /// A #Key# marker, translated by the Text's LocalizedText.
  /// </summary>
  public String GetTitleTag () {
    return "#" + id + "Title#";
  }

  public String GetDescriptionTag () {
    return "#" + id + "Description#";
  }

  /// <summary>
  /// The title already translated into the current language.
  /// </summary>
  public String GetTitle () {
    return LocalizedText.GetTextValue(id + "Title");
  }

  public String GetSceneName () {
    return id + "Scene";
  }

  public Sprite GetThumb () {
    return Resources.Load<Sprite>("Graphics/Games/" + id);
  }

  public Sprite GetThumbHorizontal () {
    return Resources.Load<Sprite>("Graphics/Games/Horizontal/" + id);
  }

  public MovieTexture GetMovieTexture () {
    return Resources.Load<MovieTexture>("Movies/" + id);
  }

  /// <summary>
  /// The same check as the game list's movie badge.
  /// </summary>
  public bool IsFullVersionAvailable () {
    return ProductManager.IsFullGameAvailable(this);
  }
}
