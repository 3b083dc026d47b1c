// Stand-in for the HorizontalScrollSnap control (UnityEngine.UI.Extensions): the pages it snaps between, with no drawing.
using System.Collections;

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        // The page shown now; -1 while the content is lerped out.
        public int CurrentPage { get; private set; }

        // The page it was on before the last LerpOut.
        public int LastPageBeforeLerpOut { get; private set; }

        // Snaps to the page after delay seconds (a later call replaces a pending one).
        public void LerpToPage(int page, float delay)
        {
            StopAllCoroutines();
            StartCoroutine(MoveAfter(page, delay));
        }

        // Remembers the page it is on, then moves the content out after delay seconds.
        public void LerpOut(float delay)
        {
            if (CurrentPage >= 0)
                LastPageBeforeLerpOut = CurrentPage;
            StopAllCoroutines();
            StartCoroutine(MoveAfter(-1, delay));
        }

        IEnumerator MoveAfter(int page, float delay)
        {
            if (delay > 0f)
                yield return new WaitForSeconds(delay);
            CurrentPage = page;
        }
    }
}
