// Stand-in for the UI extensions library's HorizontalScrollSnap: a ScrollSnapBase whose pages lie side
// by side, left to right, one view width apart.
namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : ScrollSnapBase
    {
        public override void GetPositionforPage(int page, ref Vector3 target)
        {
            target.x = -page * panelDimensions.width;
        }

        protected override float PageOffset(Vector3 position)
        {
            return panelDimensions.width > 0f ? -position.x / panelDimensions.width : 0f;
        }

        protected override void DistributePages()
        {
            panelDimensions = ((RectTransform)transform).rect;
            _screens = _screensContainer.childCount;
            for (int i = 0; i < _screens; i++)
            {
                _screensContainer.GetChild(i).localPosition = new Vector3(i * panelDimensions.width, 0f, 0f);
            }
        }
    }
}
