/*
 * Drives two camera effects with iTween: a zoom toggle that slides the camera to zoomPoint and
 * narrows the field of view, and two shake presets for firing and for being hit. During a zoom
 * tween iTween calls updateField on each step, which keeps zoomField in step with the camera, so a
 * new zoom starts from the current angle even in the middle of a tween. isShaking blocks
 * overlapping shakes.
 */
using UnityEngine;

public class CameraEffects : MonoBehaviour {

    public GameObject myCamera;
    public GameObject zoomSprite;
    public GameObject zoomPoint;
    private const float zoomFieldMax = 60;
    private const float zoomFieldMin = 30;
    private const float zoomTime = 1;
    private float zoomField = zoomFieldMax;
    private bool isZoomed = false;
    private bool isShaking = false;

    void Start()
    {
        zoomField = zoomFieldMax;
        myCamera.GetComponent<Camera>().fieldOfView = zoomField;
    }

    public void changeZoom()
    {
        if (isZoomed)
        {
            isZoomed = false;
            // Zooming out returns the camera to its parent's origin and widens from the current
            // field back to 60 over 0.5 s, while the move itself takes 1 s.
            iTween.MoveTo(myCamera,iTween.Hash("position",new Vector3(0, 0, 0), "islocal",true,"time",zoomTime));
            iTween.ValueTo(gameObject, iTween.Hash("from", zoomField, "to", zoomFieldMax, "onupdate", "updateField", "time", 0.5f));
        }
        else {
            isZoomed = true;
            iTween.MoveTo(myCamera, iTween.Hash("position", zoomPoint.transform.localPosition, "islocal", true, "time", zoomTime));
            iTween.ValueTo(gameObject, iTween.Hash("from", zoomField, "to", zoomFieldMin, "onupdate", "updateField", "time", 0.5f));
        }
    }

    /// <summary>
    /// This is iTween's onupdate callback, and it receives each interpolated value between 60 and
    /// 30.
    /// </summary>
    void updateField(float newField)
    {
        zoomField = newField;
        myCamera.GetComponent<Camera>().fieldOfView = zoomField;
    }

    void delyaedSprite()
    {
    }

    public void fireShakeCamera()
    {
        if (!isShaking)
        {
            isShaking = true;
            float calfactor = 0.2f;
            float rotfactor = 0.5f;
            float shakeDamp = 0.5f;
            iTween.ShakePosition(gameObject, new Vector3(calfactor, calfactor, calfactor), shakeDamp);
            iTween.ShakeRotation(gameObject, new Vector3(rotfactor, rotfactor, rotfactor), shakeDamp);
            // The lock is released after half the shake duration, e.g. 0.25 s of a 0.5 s shake, so
            // a new shake can begin while the last one is still fading.
            Invoke("resetShake", shakeDamp / 2);
        }
    }

    public void hitShakeCamera()
    {
        if (!isShaking)
        {
            isShaking = true;
            float calfactor = 0.5f;
            float rotfactor = 0.8f;
            float shakeDamp = 0.8f;
            iTween.ShakePosition(gameObject, new Vector3(calfactor, calfactor, calfactor), shakeDamp);
            iTween.ShakeRotation(gameObject, new Vector3(rotfactor, rotfactor, rotfactor), shakeDamp);
            // The hit shake is stronger: 0.5 on position and 0.8 on rotation over 0.8 s, with the
            // lock released after 0.4 s.
            Invoke("resetShake", shakeDamp / 2);
        }
    }

    void resetShake()
    {
        isShaking = false;
    }
}
