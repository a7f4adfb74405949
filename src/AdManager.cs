using UnityEngine.Advertisements;
using UnityEngine.Events;

public class AdManager
{
    /// <summary>
    /// Raised when an ad was watched to the end.
    /// </summary>
    public UnityEvent OnFinished = new UnityEvent();

    public void ShowAd(string placement)
    {
        Advertisement.Show(placement, new ShowOptions
        {
            resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                    OnFinished.Invoke();
            }
        });
    }
}
