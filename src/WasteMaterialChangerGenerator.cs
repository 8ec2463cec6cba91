/*
 * Only holds two shader references set in the editor.
 */
using UnityEngine;

public class WasteMaterialChangerGenerator : MonoBehaviour 
{
    public Shader shaderToChange;
    public Shader shader;
}
