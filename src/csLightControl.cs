using UnityEngine;

public class csLightControl : MonoBehaviour
{
    public Light _lihgt;
    public float Delay = 0.5f, Down = 1.0f;
    float _time;

    // Update is called once per frame
    void Update()
    {
        // Time counts from this object's first frame, so the fade starts only after Delay seconds.
        _time += Time.deltaTime;// отслеживаем время с начала запуска игры (PlayniG)
        if (_time > Delay) // если _time становится больше Delay
        {
            if (_lihgt.intensity > 0.0f)  // если свет  больше 0.0f
                _lihgt.intensity -= Time.deltaTime * Down; // то каждая секунда время отнимает от света только 1 секунда (0.0-1.0) @ 1.0-0.5 @  0.5-0.0 
            // Snaps the last frame's overshoot back to exactly zero.
            if (_lihgt.intensity <= 0.0f)  // если свет 0
                _lihgt.intensity = 0.0f; // то мы говорим, что уменьшение света остановилось
        }
    }
}
