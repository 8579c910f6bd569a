// Part of the stand-in for the Management backend API: the base settings (banks, price plans, the
// degree, study-system and job-role lists).
using System.Text.Json;
using GEntitieLite;

namespace DalvevelApi;

public partial class Api
{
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
