// Stand-in for the core library (Engage.Core), which cannot be had here: the default readers are set in memory by the caller.
using System.Collections.Concurrent;

namespace Engage.Core.Data.Shared;

/// <summary>
/// Reads a record of type T by its id.
/// </summary>
public class DataReader<T>(Func<Guid, Task<T?>> read) where T : class
{
    public Task<T?> GetAsync(Guid id) => read(id);
}

/// <summary>
/// The default reader of each record type.
/// </summary>
public static class DataReaders
{
    private static readonly ConcurrentDictionary<Type, object> Readers = new();

    /// <summary>
    /// Sets the default reader for T; null removes it.
    /// </summary>
    public static void SetDataReader<T>(Func<Guid, Task<T?>>? read) where T : class
    {
        if (read == null)
        {
            Readers.TryRemove(typeof(T), out _);
            return;
        }
        Readers[typeof(T)] = new DataReader<T>(read);
    }

    /// <summary>
    /// Gets the default reader for T, or null when none is set.
    /// </summary>
    public static DataReader<T>? GetDataReader<T>() where T : class
    {
        return Readers.TryGetValue(typeof(T), out var reader) ? (DataReader<T>)reader : null;
    }
}
