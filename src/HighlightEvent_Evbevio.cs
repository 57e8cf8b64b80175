/*
 * Flashes every renderer under the object between tinted colours. Each material's shader and
 * colour are recorded once, then Update lerps material colours toward yellow in the show phase, or
 * toward red or the original colours in the other phase, for _EndTime seconds per phase. Show and
 * Hide toggle the renderers and restore the saved shaders and colours, as does OnDestroy. _Shaders
 * and _Colors are flat lists in renderer-then-material order, so ResetShader and SetColorLoop walk
 * that same order with one counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighlightEvent_Evbevio : MonoBehaviour
{

    /// <summary>
    /// _isPlay runs the colour cycle in Update; _isShow picks its phase.
    /// </summary>
    bool _isPlay = false;
    bool _isShow = false;

    float _CurrentTime = 0.0f;

    public float _TargetAlpha = 1.0f;
    public bool _isChangeShader = false;
    public Color _TargetColor = Color.yellow;
    public bool _isLoop = true;
    public float _Alpha = 1.0f;
    public float _EndTime = 1.0f;
    Renderer[] _Renderers;

    List<Shader> _Shaders = new List<Shader>();
    List<Color> _Colors = new List<Color>();

    public bool WantRedYellow = true; 

    void Start()
    {
        // Whichever of Start and Init runs first captures the original shaders and colors; the
        // later one keeps them, since by then Show or Update may have tinted the materials.
        _Renderers = gameObject.GetComponentsInChildren<Renderer>();
        GetShader();
        ShowAni();
    }


    public void Init()
    {
        _Renderers = gameObject.GetComponentsInChildren<Renderer>();
        GetShader();
        ShowAni();
    }

    void Update()
    {

        if (_isPlay)
        {
            // Each phase lasts _EndTime seconds; with looping on, the phase flips and the timer
            // restarts, so _EndTime 1 gives one second toward yellow, then one toward red or the
            // original colours.
            if (_CurrentTime <= _EndTime)
            {
                _CurrentTime += Time.deltaTime;
                SetColorLoop(_TargetAlpha);
            }
            else
            {
                if (_isLoop)
                {
                    _isShow = (_isShow == false);
                    _CurrentTime = 0;
                }
                else
                {
                    // A non-looping cycle stops here; with _TargetAlpha 0 it finishes by showing
                    // or hiding according to the last phase.
                    _isPlay = false;
                    if (_TargetAlpha == 0)
                    {
                        if (_isShow)
                            Show();
                        else
                            Hide();
                    }
                }
            }
        }

    }

    void OnDestroy()
    {
        _isPlay = false;
        ResetShader();
    }

    void SetShader(string shaderName)
    {
        foreach (var item in _Renderers)
        {
            // Changes only each renderer's first material, using a shader looked up by name.
            item.material.shader = Shader.Find(shaderName);
        }
    }

    void GetShader()
    {
        if (_Colors.Count > 0)
            return;
        for (int i = 0; i < _Renderers.Length; i++)
        {
            for (int j = 0; j < _Renderers[i].materials.Length; j++)
            {
                // Reading materials gives per-renderer instances, so colour changes here do not
                // touch shared material assets.
                _Shaders.Add(_Renderers[i].materials[j].shader);
                _Colors.Add(_Renderers[i].materials[j].color);
            }
        }
    }

    void ResetShader()
    {
        // Nothing has been captured until Start or Init runs.
        if (_Renderers == null)
            return;

        int count = 0;
        for (int i = 0; i < _Renderers.Length; i++)
        {
            for (int j = 0; j < _Renderers[i].materials.Length; j++)
            {
                // Assumes the renderers and their material counts are unchanged since capture,
                // since the counter indexes the saved lists directly.
                _Renderers[i].materials[j].shader = _Shaders[count];
                _Renderers[i].materials[j].color = _Colors[count];
                count++;
            }
        }
    }

    void SetShaderMode(float mode)
    {
        if (_Renderers == null)
            _Renderers = gameObject.GetComponentsInChildren<Renderer>();

        foreach (var item in _Renderers)
        {
            item.material.SetFloat("_Mode", mode);
        }
    }

    void SetRenderer(bool isEnabled)
    {
        if (_Renderers == null)
            _Renderers = gameObject.GetComponentsInChildren<Renderer>();

        foreach (var item in _Renderers)
        {
            item.enabled = isEnabled;
        }
    }

    void SetColor(Color col)
    {
        if (_Renderers == null)
        {

            return;

        }

        if (!(_Renderers != null && _Renderers.Length > 0))
            return;

        foreach (var item in _Renderers)
        {
            item.material.color = col;
        }
    }

    void SetAlpha(float alpha)
    {
        // With a nonzero target, skips once alpha is already past it in the phase's direction; a
        // zero target always lerps.
        if (_TargetAlpha != 0)
        {
            if (_isShow)
            {
                if (alpha >= _TargetAlpha)
                    return;
            }
            else
            {
                if (alpha <= _TargetAlpha)
                    return;
            }
        }

        foreach (var item in _Renderers)
        {
            // One call moves only part of the way: at a 0.02 s frame with _EndTime 1, the colour
            // covers 0.08 of the gap.
            item.material.color = Color.Lerp(item.material.color, new Color(item.material.color.r, item.material.color.g, item.material.color.b, alpha), Time.deltaTime * 4f / _EndTime);
        }
    }

    void SetColorLoop( float alpha)
    {
        int count = 0;

        for (int i = 0; i < _Renderers.Length; i++)
        {
            for (int j = 0; j < _Renderers[i].materials.Length; j++)
            {
                // The lerp step is frame time * 2 / _EndTime, about 0.04 per frame at 50 fps, so
                // colours approach the target gradually and may not reach it within one phase.
                if(_isShow)
                    _Renderers[i].materials[j].color = Color.Lerp(_Renderers[i].materials[j].color, new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, _TargetAlpha), Time.deltaTime * 2 / _EndTime);
                else if(WantRedYellow)
                    _Renderers[i].materials[j].color = Color.Lerp(_Renderers[i].materials[j].color, new Color(Color.red.r, Color.red.g, Color.red.b, _TargetAlpha), Time.deltaTime * 2 / _EndTime);
                else
                    _Renderers[i].materials[j].color = Color.Lerp(_Renderers[i].materials[j].color, _Colors[count], Time.deltaTime * 2 / _EndTime);

                // Counted for every material so it stays aligned with _Colors even when that list
                // is not read.
                count++;
            }
        }


    }

    public void ShowAni()
    {
        _isPlay  = true;
        _isShow = true;
        _CurrentTime = 0;
        _Alpha = 1.0f;
    }

    public void HideAni()
    {
        _isPlay = true;
        _isShow = false;
        _CurrentTime = 0;
        _Alpha = 1.0f;
    }

    public void ResetAni()
    {
        _isPlay = false;
        ResetShader();
    }

    public void Show()
    {
        _Alpha = 1.0f;
        // The saved colours are restored before PlayAni tints the first material of each renderer
        // with _TargetColor.
        SetRenderer(true);
        SetAlpha(_Alpha);
        ResetShader();
        PlayAni(true);
        if (_isChangeShader)
            SetShader("Diffuse");
    }

    public void Hide()
    {
        _Alpha = 0;
        SetAlpha(0);
        // Renderers are hidden before the colours are restored and the cycle is stopped.
        SetRenderer(false);
        ResetShader();
        StopAni();
    }

    public void PlayAni(bool isLoop)
    {
        _isPlay = true;
        _isShow = true;
        _isLoop = isLoop;
        _CurrentTime = 0;
        _Alpha = 1.0f;
        SetColor(_TargetColor);
    }

    public void StopAni()
    {
        _isLoop = false;
        _isPlay = false;
        ResetShader();
    }

}
