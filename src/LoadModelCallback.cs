/*
 * A callback that receives a model's id and its loaded GameObject.
 */
using UnityEngine;

public delegate void LoadModelCallback(string _modelId, GameObject obj);
