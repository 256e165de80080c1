using System;
using System.Collections.Generic;

/// <summary>
/// Base class for repository with SQLite persistance management.
/// </summary>
public abstract class SQLEntityRepository<EntityClass> : EntityRepository<EntityClass> where EntityClass: Entity, new() {
	
  protected DBAL dbal;

  /// <summary>
  /// Maps entity id to the concatenated field values saved at last load or write, used to detect
  /// changes.
  /// </summary>
  protected Dictionary<String, String> snapshots = new Dictionary<string, string>();
  
  protected SQLEntityRepository () {}

  /// <summary>
  /// Gets the name of database table.
  /// </summary>
  /// <returns>Name of database table.</returns>
  protected abstract String GetTableName ();

  /// <summary>
  /// Gets the list of entity fields names. It is used for dynamic retrival of data from database.
  /// </summary>
  /// <returns>List of entity fields names.</returns>
  protected abstract List<String> GetEntityFieldsNames ();

  /// <summary>
  /// Gets the query that should be executed to create database table.
  /// </summary>
  /// <returns>The create table query.</returns>
  protected abstract String GetCreateTableQuery ();

  protected virtual bool IsUpdateAble () {
    return true;
  }

  protected virtual bool IsPersistent (EntityClass entity) {
    return true;
  }

  /// <summary>
  /// Initializes the repository. 
  /// If table does not exist it creates one,
  /// If exists it loads all rows into memory.
  /// </summary>
  public override void Initialize () {
    base.Initialize();
    // Every SQL repository opens the same database file, each bound to its own table.
    dbal = new DBAL(
      new Mono.Data.Sqlite.SqliteConnection("URI=file:" + GameManager.GetApplicationDataPath() + "/repository.db3"), 
      GetTableName()
    );
    dbal.Open();

    if (!dbal.IsTableExists()) {
      dbal.ExecQuery(GetCreateTableQuery());
    }

    // Loaded rows go through Add without isNew, so each gets a snapshot and starts clean.
    LoadRepository();
    dbal.Close();
  }

  protected void LoadRepository() {
    Mono.Data.Sqlite.SqliteDataReader rows = dbal.SelectAll();
    while (rows.Read()) {
      Add(CreateEntityFromDB(rows));
    }		
  }

  /// <summary>
  /// New entities get no snapshot, so an updatable one also looks dirty until inserted; Flush
  /// inserts it first, which stores the snapshot.
  /// </summary>
  protected override void Add (EntityClass entity, bool isNew = false) {
    base.Add(entity, isNew);

    if (!isNew) {
      UpdateSnapshot(entity);
    }
  }

  public virtual new EntityClass New () {
    EntityClass entity = new EntityClass();

    // The id is assigned before Add because snapshots and lookups are keyed by id.
    SetEntityField(entity, "id", GetNextId());

    Add(entity, true);

    return entity;
  }

  /// <summary>
  /// Order matters: inserts write snapshots before the dirty check, so new rows are not updated
  /// again in the same flush.
  /// </summary>
  public void Flush () {
    dbal.Open();

    // New items.
    foreach (EntityClass entity in created) {
      if (IsPersistent(entity)) {
        InsertEntityIntoDB(entity);
      }
    }

    // Removed items.
    foreach (EntityClass entity in removed) {
      if (IsPersistent(entity)) {
        RemoveEntityFromDB(entity);
      }
    }

    // Observe changes.
    foreach (EntityClass entity in FindAll()) {
      if (IsPersistent(entity) && IsDirty(entity)) {
        UpdateEntityInDB(entity);
      }
    }

    created.Clear();
    removed.Clear();

    dbal.Close();
  }

  protected EntityClass CreateEntityFromDB (Mono.Data.Sqlite.SqliteDataReader dataReader) {
    EntityClass entity = new EntityClass();
    
    for (int columnIndex = 0; columnIndex < dataReader.FieldCount; columnIndex++) {
      // NULL columns are skipped, leaving the entity's field initializer value, for example the
      // profile fallback for an unset cursor type.
      if (dataReader.IsDBNull(columnIndex)) {
        continue;
      }

      SetEntityField(entity, dataReader.GetName(columnIndex), dataReader.GetValue(columnIndex));
    }
    
    return entity;		
  }

  protected virtual void RemoveEntityFromDB (Entity entity) {
    // Ids are parsed as integers here, so a non-numeric id throws.
    dbal.DeleteRow(int.Parse(entity.GetId()));
  }

  protected virtual void InsertEntityIntoDB (EntityClass entity) {
    dbal.InsertRow(GetEntityFieldsValues(entity));
    UpdateSnapshot(entity);
  }

  protected virtual void UpdateEntityInDB (EntityClass entity) {
    dbal.UpdateRow(int.Parse(entity.GetId()), GetEntityFieldsValues(entity));
    UpdateSnapshot(entity);
  }

  protected virtual bool IsDirty (EntityClass entity) {
    if (!IsUpdateAble()) {
      return false;
    }

    // An entity without a snapshot compares against an empty string and counts as dirty unless all
    // its values are empty.
    return !GetEntitySnapshot(entity).Equals(GetEntityHash(entity));
  }

  protected String GetEntitySnapshot (EntityClass entity) {
    return snapshots.ContainsKey(entity.GetId()) ? snapshots[entity.GetId()] : String.Empty;
  }

  protected void UpdateSnapshot (EntityClass entity) {
    if (!IsUpdateAble()) {
      return;
    }

    snapshots[entity.GetId()] = GetEntityHash(entity);
  }

  /// <summary>
  /// Concatenates the fields as "[name, value]" pairs, so the field boundaries are kept: "1"+"23"
  /// and "12"+"3" give different hashes.
  /// </summary>
  protected String GetEntityHash (EntityClass entity) {
    String hash = String.Empty;
    foreach (var value in GetEntityFieldsValues(entity)) {
      hash += value;
    }

    return hash;
  }
  
  protected Dictionary<String, Object> GetEntityFieldsValues(EntityClass entity) {
    Dictionary<String, Object> fieldsValues = new Dictionary<string, object>();
    foreach (String fieldName in GetEntityFieldsNames()) {
      fieldsValues[fieldName] = GetEntityField(entity, fieldName);
    }

    return fieldsValues;
  }
}
