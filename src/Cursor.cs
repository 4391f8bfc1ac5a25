using UnityEngine;

/// <summary>
/// The pointer in the world, on the z = 0 plane. mainCamera is set by the camera's CameraShaker.
/// </summary>
public static class Cursor {
  public static Camera mainCamera;

  public static Vector3 position {
    get {
      Vector3 point = mainCamera.ScreenToWorldPoint (Input.mousePosition);
      point.z = 0f;
      return point;
    }
  }
}
