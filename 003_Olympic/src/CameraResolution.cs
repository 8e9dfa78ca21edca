using UnityEngine;

/// <summary>
/// Adjusts the camera once, in Awake, for screens whose height/width ratio differs from the 640x960
/// design. Later screen resizes are not followed.
/// </summary>
public class CameraResolution : MonoBehaviour
{
    //! 매직넘버
    public const float DEFAULT_SCREEN_WIDTH = 640.0f;  // 넓이 기준의 디폴트값
    public const float DEFAULT_SCREEN_HEIGHT = 960.0f;  // 높이 기준의 디폴트값

    /// <summary>
    /// 카메라 위치 및 FOV 수정 스크립트
    ///
    /// 640x960 기준 화면에 맞춘 카메라 위치및 FOV 를 기준으로
    /// 넓이 기준으로 스케일이 바뀌며 늘어난 만큼 FOV 스케일과 OrthograhpicSize 를 변경한다.
    /// </summary>
    public enum CameraOption
    {
        UP,         // 위치값을 위쪽맞춤에 쓴다.
        DOWN,       // 위치값을 아래쪽맞춤에 쓴다.
        LEFT,       // 위치값을 왼쪽맞춤에쓴다.
        RIGHT,      // 위치값을 오른쪽맞춤에쓴다.
        CENTER,     // 위치값을 바꾸지 않고 쓴다.

        WIDTH_BASE_CENTER,              // 넓이 기준으로 중앙에 스케일 적용
        WIDTH_BASE_UP,                  // 넓이 기준으로 위쪽에 스케일 적용
    };

    /// <summary>
    /// DefaultCameraOption, 기본값은 위치를 바꾸지 않는 중앙 맞춤이다.
    /// </summary>
    public CameraOption     cameraOption = CameraOption.CENTER;


    // ---------------------------------------------------------------------------------
    /// <summary>
    /// Camera의 Position과 Fov를 해상도에 맞게 조절해준다.
    /// </summary>
    private void Awake()
    {
        useGUILayout = false;

        float resolutionWidth = Screen.width;
        float resolutionHeight = Screen.height;
        // Height over width: 1.5 for the 640x960 design. A 1080x1920 screen gives about 1.78
        // (taller). A 1536x2048 screen gives about 1.33 (wider).
        float screenRate = resolutionHeight / resolutionWidth;

        float designRate = DEFAULT_SCREEN_HEIGHT / DEFAULT_SCREEN_WIDTH;    // 기준 화면 비율 ( 높이 / 넓이 )

        // 기준화면이거나, 아니면서 넓이기준에맞추면 화면 보정을 안한다.
        if(designRate == screenRate ||
            (designRate > screenRate &&
                (cameraOption == CameraOption.WIDTH_BASE_UP ||
                cameraOption == CameraOption.WIDTH_BASE_CENTER)))
        {
            return;
        }

        // UIViewport가 붙어있는 카메라의 경우
        UIViewport viewport = GetComponent<UIViewport>();
        if(viewport != null)
        {
            // Scales the viewport by screenRate/designRate, e.g. 1.78/1.5 ≈ 1.19 on a 1080x1920
            // screen.
            viewport.fullSize = viewport.fullSize * (resolutionHeight / resolutionWidth) / designRate;
        }
        // OrthoCamera 의 경우
        else if (gameObject.GetComponent<Camera>().orthographic)
        {
            float originOrthoSize = gameObject.GetComponent<Camera>().orthographicSize;    // 원본 오소사이즈 활용.

            // 만약, 화면에 보이는 기준이 되는 OrthographicSize가 500이라고 가정할 때, 해상도가 현재의 비율보다
            // 크다면 = 화면의 높이가 현재 지원하는 기준보다 작다면
            // OrthographicSize를 넓혀서 고성능의 기종에서도 같은 화면을 보일수 있게 만들어준다.
            // 기본적으로 크기는 세로를 기준으로 하기 때문에, Screen.height가 작다면, OrthoSize를 늘려준다

            if(cameraOption == CameraOption.WIDTH_BASE_UP ||
                cameraOption == CameraOption.WIDTH_BASE_CENTER ||
                designRate < screenRate)
            {
                // e.g. a size of 480 on a 1080x1920 screen becomes 480 × 1.78 / 1.5 ≈ 569.
                gameObject.GetComponent<Camera>().orthographicSize = gameObject.GetComponent<Camera>().orthographicSize * (screenRate / designRate);
            }

            float changeOrthoSize = gameObject.GetComponent<Camera>().orthographicSize;
            // Ratio difference times 640, e.g. (1.778 - 1.5) × 640 ≈ 178. It is negative on wider
            // screens.
            float changeRate = (screenRate * DEFAULT_SCREEN_WIDTH) - (designRate * DEFAULT_SCREEN_WIDTH);       // 넓이를 기준으로 했을 때의 넓이가 달라진 비율

            Vector3 position = gameObject.transform.position;
            switch(cameraOption)
            {
                case CameraOption.UP:
                case CameraOption.WIDTH_BASE_UP:
                    // Shifts by the growth of the half-height so the top edge stays where it was
                    // at the design size, e.g. 569 - 480 = 89 units down.
                    position.y -= (changeOrthoSize - originOrthoSize);
                    break;

                case CameraOption.DOWN:
                    position.y += (changeOrthoSize - originOrthoSize);
                    break;

                case CameraOption.LEFT:
                    position.x -= changeRate;
                    break;

                case CameraOption.RIGHT:
                    position.x += changeRate;
                    break;
            }

            gameObject.transform.position = position;
        }
        // FovCamera의 경우
        else
        {
            float originFov = gameObject.GetComponent<Camera>().fieldOfView;

            // 같은 매커니즘으로 Fov가 충분하지 못하기에 증가시켜준다.
            if(cameraOption == CameraOption.WIDTH_BASE_UP ||
                cameraOption == CameraOption.WIDTH_BASE_CENTER ||
                designRate < screenRate)
            {
                gameObject.GetComponent<Camera>().fieldOfView = originFov * (screenRate / designRate);
            }

            Vector3 position = gameObject.transform.position;
            // Ratio difference times 640 or 960, divided by the new field of view. e.g. (1.778 -
            // 1.5) × 960 / 71 ≈ 3.8 when a 60° field of view grows to about 71°.
            float changeRateWidth = ((screenRate * DEFAULT_SCREEN_WIDTH) - (designRate * DEFAULT_SCREEN_WIDTH)) / gameObject.GetComponent<Camera>().fieldOfView;
            float changeRateHeight = ((screenRate * DEFAULT_SCREEN_HEIGHT) - (designRate * DEFAULT_SCREEN_HEIGHT)) / gameObject.GetComponent<Camera>().fieldOfView;

            switch(cameraOption)
            {
                case CameraOption.UP:
                case CameraOption.WIDTH_BASE_UP:
                    position.y -= changeRateHeight;
                    break;

                case CameraOption.DOWN:
                    position.y += changeRateHeight;
                    break;

                case CameraOption.LEFT:
                    position.x -= changeRateWidth;
                    break;

                case CameraOption.RIGHT:
                    position.x += changeRateWidth;
                    break;
            }

            gameObject.transform.position = position;
        }
    }
}
