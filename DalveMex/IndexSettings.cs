/// <summary>
/// Settings handed to a SearchWorker run. Nothing sets any yet.
/// </summary>
internal sealed class IndexSettings
{
}
