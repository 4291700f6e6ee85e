// Stand-in for the UI extensions library's VerticalScrollSnap: a ScrollSnapBase whose pages lie one
// under the other, top to bottom, one view height apart.
namespace UnityEngine.UI.Extensions
{
    public class VerticalScrollSnap : ScrollSnapBase
    {
        public override void GetPositionforPage(int page, ref Vector3 target)
        {
            target.y = page * panelDimensions.height;
        }

        protected override float PageOffset(Vector3 position)
        {
            return panelDimensions.height > 0f ? position.y / panelDimensions.height : 0f;
        }

        protected override void DistributePages()
        {
            panelDimensions = ((RectTransform)transform).rect;
            _screens = _screensContainer.childCount;
            for (int i = 0; i < _screens; i++)
            {
                _screensContainer.GetChild(i).localPosition = new Vector3(0f, -i * panelDimensions.height, 0f);
            }
        }
    }
}
