// Part of the stand-in for the Management backend API: the base settings (banks, price plans, the
// degree, study-system and job-role lists) and the save rule that the geo saves share.
using System.Text.Json;
using GEntitieLite;

namespace DalvevelApi;

public partial class Api
{
    /// <summary>
    /// Applies the add, edit or remove that a page sent to rows. same finds the row the save names;
    /// clash tells a row that another row may not share (an id or a name); childCount gives what the
    /// row still holds, which refuses its removal.
    /// </summary>
    protected GGet Save<T>(ICollection<T> rows, Func<T, T, bool> same, Func<T, T, bool> clash, Func<T, int> childCount = null) where T : class
    {
        (GData save, T row) = Read<T>();
        if (row == null)
            return Fail("Nothing to save.");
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

    /// <summary>Banks are found by UniqId; no two share an id.</summary>
    public GGet Banks() => Save(Store.Info.Banks, (a, b) => a.UniqId == b.UniqId, (a, b) => a.Id == b.Id);

    public GGet GradeDegree() => Save(Store.Info.Degree, (a, b) => a.Id == b.Id, (a, b) => SameText(a.Name, b.Name));

    public GGet StudySystem() => Save(Store.Info.Study, (a, b) => a.Id == b.Id, (a, b) => SameText(a.Name, b.Name));

    public GGet JobRole() => Save(Store.Info.Job, (a, b) => a.Id == b.Id, (a, b) => SameText(a.Name, b.Name));

    /// <summary>The whole list of price plans replaces the old one; no two plans share plan, duration and quantity.</summary>
    public GGet Save_Setting_PricePlan()
    {
        HashSet<GPricePlan> plans = JsonSerializer.Deserialize<HashSet<GPricePlan>>(Value);
        if (plans == null)
            return Fail("Nothing to save.");
        if (plans.GroupBy(p => (p.PlanId, p.Duration, p.Quantity)).Any(g => g.Count() > 1))
            return Fail("Two price plans have the same plan, duration and quantity.");
        Store.Info.PricePlan = plans;
        return Ok();
    }
}
