namespace AuroraChiller
{
    /// <summary>
    /// What SmcChiller.GetMonitoringItems hands out; callers cast it to the driver's own items.
    /// </summary>
    public interface IMonitoringItems
    {
    }
}
