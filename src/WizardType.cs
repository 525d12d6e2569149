/*
 * Plain field holder for a level, portrait, description text, Priz data and FiveLvl.
 */
using UnityEngine;

public class WizardType
{
    public int lvl = 0;
    public Texture2D Portret;
    public string Description;
    public string PrizDescription;
    public Texture2D PrizTexture;
    public string PrizCount = string.Empty;
    public int FiveLvl = 0;
}
