// Part of the stand-in for the Management backend API: the dispatcher. Each request names a GApiType;
// the public method of Api with that name answers it (the areas live in Api.*.cs).
using System.Reflection;
using System.Text.Json;
using GEntitieLite;

namespace DalvevelApi;

public partial class Api
{
    protected readonly Store Store;
    protected Session Session;
    protected readonly string Type, DataType, Value;

    /// <summary>Requests answered without a session.</summary>
    private static readonly HashSet<string> Anonymous = new HashSet<string> { nameof(GApiType.Login) };

    public Api(Store store, Session session, string type, string dataType, string value)
    {
        Store = store; Session = session; Type = type; DataType = dataType; Value = value;
    }

    public static GGet Ok(object data = null) => new GGet
    {
        IsSuccessStatus = true,
        Data = data == null ? "" : data as string ?? JsonSerializer.Serialize(data, data.GetType()),
    };

    public static GGet Fail(string error) => new GGet { IsSuccessStatus = false, Error = error };

    /// <summary>The save a page sent: the GData and the row inside it.</summary>
    protected (GData Save, T Row) Read<T>()
    {
        GData save = JsonSerializer.Deserialize<GData>(Value) ?? new GData();
        T row = save.Data.Length > 0 ? JsonSerializer.Deserialize<T>(save.Data) : default;
        return (save, row);
    }

    /// <summary>
    /// Applies the add, edit or remove that a page sent to rows. same finds the row the save names;
    /// clash tells a row that another row may not share (an id or a name); childCount gives what the
    /// row still holds, which refuses its removal; numberNew gives a new row its id where the server numbers rows.
    /// </summary>
    protected GGet Save<T>(ICollection<T> rows, Func<T, T, bool> same, Func<T, T, bool> clash, Func<T, int> childCount = null, Action<T> numberNew = null) where T : class
    {
        (GData save, T row) = Read<T>();
        if (row == null)
            return Fail("Nothing to save.");
        if (save.Actions == GActions.Add)
            numberNew?.Invoke(row);
        T old = rows.FirstOrDefault(r => same(r, row));
        if (save.Actions == GActions.Remove)
        {
            if (old == null)
                return Fail("There is no such row.");
            int children = childCount?.Invoke(old) ?? 0;
            if (children > 0)
                return Fail($"It cannot be removed while it holds {children} rows.");
            rows.Remove(old);
            return Ok();
        }
        if (save.Actions == GActions.Add && old != null)
            return Fail("This id is already taken.");
        if (save.Actions == GActions.Edit && old == null)
            return Fail("There is no such row.");
        if (save.Actions != GActions.Add && save.Actions != GActions.Edit)
            return Fail("Unknown action.");
        if (rows.Any(r => !same(r, row) && clash(r, row)))
            return Fail("This id or name is already taken.");
        if (old != null)
            rows.Remove(old);
        rows.Add(row);
        return Ok();
    }

    private static bool SameText(string a, string b) => string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

    public GGet Run(out Session session)
    {
        MethodInfo method = GetType().GetMethod(Type, BindingFlags.Public | BindingFlags.Instance, System.Type.EmptyTypes);
        GGet reply;
        if (method == null || method.ReturnType != typeof(GGet))
            reply = Fail("Unknown request " + Type + ".");
        else if (Session == null && !Anonymous.Contains(Type))
            reply = Fail("The session has ended: sign in again.");
        else
        {
            try { reply = (GGet)method.Invoke(this, null); }
            catch (TargetInvocationException e) { reply = Fail(e.InnerException?.Message ?? e.Message); }
        }
        session = Session;
        return reply;
    }
}
