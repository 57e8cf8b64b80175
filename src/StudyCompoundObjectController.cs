/*
 * Controls highlighting for study-room objects, built on FlashingController. Start caches the
 * transform, creates an empty object list and calls Off on h. StartHighLighting runs DelayFlashing
 * as a coroutine, and StopHighLighting calls Off on h again. Private helpers add random primitives
 * as children, cycle their shaders through three built-in shader names, or remove the newest
 * child. Each of them calls ReinitMaterials on h afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class StudyCompoundObjectController : FlashingController {
    private Transform tr;

    private List<GameObject> objects;

    private int currentShaderID;

    private string[] shaderNames = new string[]{
        "Standard",
        "Standard (Specular setup)",
        "Bumped Specular"
    };

    private int ox = -220;

    protected override void Start() {
        tr = GetComponent<Transform>();
        objects = new List<GameObject>();
        h.Off();
    }

    public void StartHighLighting() {
        StartCoroutine(DelayFlashing());
    }

    public void StopHighLighting() {
        h.Off();
    }

    private void AddObject() {
        // The int overload of Random.Range excludes its maximum, so this gives Sphere, Capsule,
        // Cylinder or Cube, and never Plane or Quad.
        PrimitiveType type = (PrimitiveType)Random.Range(0, 4);
        GameObject o = GameObject.CreatePrimitive(type);
        Transform t = o.GetComponent<Transform>();
        t.parent = tr;
        // Places the new child within a radius of 2 around this object's origin, in local space.
        t.localPosition = Random.insideUnitSphere * 2;
        objects.Add(o);
        h.ReinitMaterials();
    }
    
    private void ChangeMaterial() {
        if (objects.Count < 1) AddObject();
        currentShaderID++;
        // The index wraps 0, 1, 2, 0. Starting from 0, the first call uses "Standard (Specular
        // setup)".
        if (currentShaderID >= shaderNames.Length) currentShaderID = 0;
        foreach (GameObject go in objects) {
            Renderer r = go.GetComponent<Renderer>();
            Shader s = Shader.Find(shaderNames[currentShaderID]);
            r.material = new Material(s);
        }
        h.ReinitMaterials();
    }
    
    private void ChangeShader() {
        if (objects.Count < 1) AddObject();
        currentShaderID++;
        if (currentShaderID >= shaderNames.Length) currentShaderID = 0;
        foreach (GameObject go in objects) {
            Renderer r = go.GetComponent<Renderer>();
            Shader s = Shader.Find(shaderNames[currentShaderID]);
            // Unlike ChangeMaterial, this swaps only the shader on each renderer's material and
            // keeps its properties.
            r.material.shader = s;
        }
        h.ReinitMaterials();
    }

    private void RemoveObject() {
        // Does nothing on an empty list, and otherwise removes the most recently added child.
        if (objects.Count < 1) return;
        GameObject current = objects[objects.Count - 1];
        objects.Remove(current);
        Destroy(current);
        h.ReinitMaterials();
    }
}
