using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

/// <summary>
/// Accesses one table of an SQLite database. Values are always bound as parameters, so free user
/// text cannot break the SQL.
/// </summary>
public class DBAL {

  protected SqliteConnection connection;
  protected String tableName;

  /// <summary>
  /// The command and reader of the last SelectAll, disposed by Close.
  /// </summary>
  protected SqliteCommand selectCommand;
  protected SqliteDataReader selectReader;

  public DBAL (SqliteConnection connection, String tableName) {
    this.connection = connection;
    this.tableName = tableName;
  }

  public void Open () {
    connection.Open();
  }

  public void Close () {
    if (selectReader != null) {
      selectReader.Dispose();
      selectReader = null;
    }

    if (selectCommand != null) {
      selectCommand.Dispose();
      selectCommand = null;
    }

    connection.Close();
  }

  public bool IsTableExists () {
    using (SqliteCommand command = CreateCommand("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @name")) {
      command.Parameters.Add(new SqliteParameter("@name", tableName));
      return Convert.ToInt64(command.ExecuteScalar()) > 0;
    }
  }

  public void ExecQuery (String query) {
    using (SqliteCommand command = CreateCommand(query)) {
      command.ExecuteNonQuery();
    }
  }

  /// <summary>
  /// Every row in insertion order; column names are the table's, so they must match the entity
  /// field names.
  /// </summary>
  public SqliteDataReader SelectAll () {
    selectCommand = CreateCommand("SELECT * FROM `" + tableName + "` ORDER BY rowid");
    selectReader = selectCommand.ExecuteReader();
    return selectReader;
  }

  public void InsertRow (Dictionary<String, Object> fieldsValues) {
    List<String> columns = new List<String>();
    List<String> parameters = new List<String>();
    foreach (String fieldName in fieldsValues.Keys) {
      columns.Add("`" + fieldName + "`");
      parameters.Add("@p" + parameters.Count);
    }

    ExecWithValues(
      "INSERT INTO `" + tableName + "` (" + String.Join(", ", columns) + ") VALUES (" + String.Join(", ", parameters) + ")",
      fieldsValues, null
    );
  }

  public void UpdateRow (int id, Dictionary<String, Object> fieldsValues) {
    List<String> assignments = new List<String>();
    foreach (String fieldName in fieldsValues.Keys) {
      assignments.Add("`" + fieldName + "` = @p" + assignments.Count);
    }

    ExecWithValues("UPDATE `" + tableName + "` SET " + String.Join(", ", assignments) + " WHERE `id` = @id", fieldsValues, id);
  }

  public void DeleteRow (int id) {
    ExecWithValues("DELETE FROM `" + tableName + "` WHERE `id` = @id", new Dictionary<String, Object>(), id);
  }

  protected SqliteCommand CreateCommand (String query) {
    SqliteCommand command = connection.CreateCommand();
    command.CommandText = query;
    return command;
  }

  /// <summary>
  /// Binds the values as @p0, @p1 ... in dictionary order (null as SQL NULL) and the id, if any,
  /// as @id. The id column is TEXT, and SQLite matches it against an integer by its text.
  /// </summary>
  protected void ExecWithValues (String query, Dictionary<String, Object> fieldsValues, Object id) {
    using (SqliteCommand command = CreateCommand(query)) {
      int index = 0;
      foreach (Object value in fieldsValues.Values) {
        command.Parameters.Add(new SqliteParameter("@p" + index++, value ?? DBNull.Value));
      }

      if (id != null) {
        command.Parameters.Add(new SqliteParameter("@id", id));
      }

      command.ExecuteNonQuery();
    }
  }
}
