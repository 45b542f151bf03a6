/// <summary>
/// Receives an HttpRoutine's data as it arrives and its end; ResCheckProfile writes them to the
/// resource files.
/// </summary>
public interface IEventNetIO
{
    void OnProgress(string _name, HttpRoutine.Progress _progress);
    void OnFinished(HttpRoutine _httpLoad);
}
