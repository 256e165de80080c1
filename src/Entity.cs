using System;

/// <summary>
/// Base class of every stored object. Repositories set the id by name through reflection, and
/// entities are compared by reference.
/// </summary>
public class Entity {

  protected String id;

  public Entity () {
  }

  public String GetId () {
    return id;
  }
}
