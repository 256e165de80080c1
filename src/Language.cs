/*
 * Describes one localization language: its code, native and English names and writing direction.
 * It also loads the language's flag sprite from Resources by English name.
 */
using System;
using UnityEngine;
using SmartLocalization.Editor;

public class Language : Entity {

  protected String nativeName;
  protected String englishName;
  protected bool isRightToLeft;

  public Language() {
  }

  public String GetNativeName() {
    return IsRightToLeft() ? nativeName.Reverse() : nativeName; 
  }

  public String GetEnglishName() {
    return englishName; 
  }

  public Sprite GetFlag() {
    return Resources.Load<Sprite>("Graphics/Flags/" + GetEnglishName());
  }

  public bool IsRightToLeft() {
    return isRightToLeft; 
  }

  public static string GetTextValue(string key) {
    return LocalizedText.GetTextValue(key);
  }

}
