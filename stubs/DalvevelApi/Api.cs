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
