/*
 * Spawns particle-effect prefabs by enum index at a world position and raises each one by a
 * per-effect height. The enum value is cast to an index into the inspector-filled prefab array.
 * The clone is moved to the "Ingame" layer and activated if needed. Its offset comes from the
 * first table key that prefixes the clone's name. Other objects reach the component through the
 * static Instance, which is set only once Start has run.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CartoonFXManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null for callers that run before this component's first
    /// Start, such as other objects' Awake methods.
    /// </summary>
    public static CartoonFXManager Instance;
    //The particle systems to spawn
    public GameObject[] ParticleExamples;
    /// <summary>
    /// Keys are matched as name prefixes, so one key covers its variants; a clone named
    /// "CFX_FlameB(Clone)" starts with "CFX_Flame" and gets 1. No key is a prefix of another, so
    /// the enumeration order of the dictionary cannot change which value is picked.
    /// </summary>
    Dictionary<string, float> ParticlesYOffsetD = new Dictionary<string,float>() { 
        {"CFX_ElectricGround", 0.15f},
        {"CFX_ElectricityBall", 1f},
        {"CFX_ElectricityBolt", 1f},
        {"CFX_Explosion", 2f},
        {"CFX_SmallExplosion", 1.5f},
        {"CFX_SmokeExplosion", 2.5f},
        {"CFX_Flame", 1f},
        {"CFX_DoubleFlame", 1f},
        {"CFX_Hit", 1f},
        {"CFX_CircularLightWall", 0.05f},
        {"CFX_LightWall", 0.05f},
        {"CFX_Flash", 2f},
        {"CFX_Poof", 1.5f},        
        {"CFX_Virus", 1f},
        {"CFX_SmokePuffs", 2f},
        {"CFX_Slash", 1f},
        {"CFX_Splash", 0.05f},
        {"CFX_Fountain", 0.05f},
        {"CFX_Ripple", 0.05f},
        {"CFX_Magic", 2f}
    };

    public bool orderedSpawns = true;

    public float step = 1f;

    public float range = 5f;

    private float order = -5;

    //Which particle will the instantiator spawn?
    private int exampleIndex = 0;

    /// <summary>
    /// The position of each member is the index used into ParticleExamples, so this order must
    /// match the array's order in the inspector; inserting or reordering a member shifts every
    /// later effect to a different prefab.
    /// </summary>
    public enum eParticleIdx
    {
        CFX_Hit_B_Yellow,            //0
        CFX_FlameB,                    //1
        CFX_ElectricGround,            //2
        CFX_Sole_Smoke,                //3
        CFX_Text_Splash,            //4
        CFX_FlameA,                    //5
        CFX_Fountain,                //6
        CFX_Slash_Text,                //7
        CFX_Hit_C_Directional_White, //8
        CFX_LightWall_Text,            //9
        CFX_Hit_B_Rainbow,            //10
        CFX_Ripple,                    //11
        CFX_MagicPoof_Text,            //12
        CFX_DoubleFlameA_Blue,        //13
        CFX_LightWall,                //14
        CFX_DoubleFlameB,            //15
        CFX_SmokeExplosion,            //16
        CFX_GasLeak_Purple,            //17
        CFX_Hit_C_Yellow,            //18
        CFX_Text_Wooosh_Ground,        //19
        CFX_Virus,                    //20
        CFX_GroundHit_Green,        //21
        CFX_DoubleFlameA_Purple,    //22
        CFX_SmokeExplosionAlt,        //23
        CFX_Hit_A_Red_RandomText,    //24
        CFX_FlameC_Red,                //25
        CFX_GroundSmokeExplosionAlt, //26
        CFX_Hit_A_White,            //27
        CFX_FlameB_Gaz,                //28
        CFX_Text_Boom,                //29
        CFX_ElectricMesh,            //30
        CFX_GroundExplosion_Text,    //31
        CFX_Hit_C_Red,                //32
        CFX_FlameC_Orange,            //33
        CFX_Splash,                    //34
        CFX_SmokePuffsAlt_Text,        //35
        CFX_GroundHit_Purple,        //36
        CFX_SmokeTrail,                //37
        CFX_FlameC_Blue,            //38
        CFX_Thunderbolt,            //39
        CFX_Text_Wham,                //40
        CFX_FlameA_Blue,            //41
        CFX_Text_Poof,                //42
        CFX_Hit_A_Directional_Red,    //43
        CFX_DoubleFlameC,            //44
        CFX_GroundExplosion,        //45
        CFX_FlameA_Yellow,            //46
        CFX_Hit_B_White,            //47
        CFX_Text_Wham_Ground,        //48
        CFX_Hit_A_Red,                //49
        CFX_FlameA_Green,            //50
        CFX_Hit_A_Green,            //51
        CFX_Hit_C_White,            //52
        CFX_GasLeak_Green,            //53
        CFX_Splash_Text,            //54
        CFX_DoubleFlameA,            //55
        CFX_Hit_B_Purple,            //56
        CFX_GasLeak,                //57
        CFX_DoubleFlameB_Yellow,    //58
        CFX_Poof_Text,                //59            
        CFX_CircularLightWall,        //60
        CFX_Flash,                    //61
        CFX_SmallExplosionAlt,         //62
        CFX_Hit_C_White_Text,        //63
        CFX_Hit_A_Blue,                //64         
        CFX_Hit_B_Blue,                //65            
        CFX_Hit_B_Red,                //66
        CFX_DoubleFlameB_Green,     //67            
        CFX_GroundHit,              //68                        
        CFX_DoubleFlameC_Black,     //69
        CFX_SmokePuffs_Text,        //70
        CFX_CircularLightWall_Text, //71
        CFX_ElectricityBolt_Text,   //72
        CFX_SmokePuffs,             //73
        CFX_Hit_B_Directional_Blue, //74
        CFX_Text_Slash,             //75
        CFX_FlameB_Green,           //76            
        CFX_Text_Zap,               //77
        CFX_Hit_C_Blue,             //78
        CFX_Hit_A_Yellow,           //79            
        CFX_FlameB_Purple,          //80
        CFX_GroundHit_Blue,         //81            
        CFX_ElectricityBolt,        //82            
        CFX_Text_Hit_Random,        //83
        CFX_Slash,                  //84
        CFX_GroundHit_Text,         //85            
        CFX_SmallExplosion,         //86            
        CFX_DoubleFlameC_White,     //87
        CFX_ElectricityBall,        //88
        CFX_SmokePuffsAlt,          //89
        CFX_Explosion_Text,         //90
        CFX_Poof,                   //91
        CFX_ThunderboltExplosion,   //92
        CFX_FlameC,                 //93
        CFX_Explosion,              //94
        CFX_MagicPoof,              //95            
    }

    #region generic startup and GUI methods

    // Use this for initialization
    void Start()
    {
        // Set in Start rather than Awake, so the singleton is only available from the first frame
        // this component is enabled.
        Instance = this;
    }

    private string randomSpawnsDelay = "0.5";
    private bool randomSpawns = false;
    private bool slowMo = false;

    //Spawns the given particle at the given position
    public GameObject spawnParticle(Vector3 pos, eParticleIdx idx)
    {
        
        // Throws IndexOutOfRangeException if ParticleExamples has fewer entries than the enum
        // index, for example 95 entries when CFX_MagicPoof (95) is requested.
        GameObject spawnedParticle = (GameObject)Instantiate(ParticleExamples[(int)idx]);
        GfxSettings.Instance().ChangeLayersRecursively(spawnedParticle.transform, "Ingame");
        // Instantiate copies the prefab's active state, so a prefab stored inactive yields an
        // inactive clone that must be switched on to play.
        if (!spawnedParticle.activeSelf)
        {
            spawnedParticle.SetActive(true);
        }

        // Effects whose name matches no key stay at zero and spawn exactly at pos.
        float particleYOffset = 0f;
        foreach (var k in ParticlesYOffsetD)
        {
            // Unity names clones "<prefab name>(Clone)", which is why a prefix test is used
            // instead of an exact key lookup.
            if (spawnedParticle.name.StartsWith(k.Key))
            {
                particleYOffset = k.Value;
                break;
            }
        }

        // Only the y axis is offset, in world space; with pos (2,0,4) and a 1.5 offset the effect
        // appears at (2,1.5,4).
        spawnedParticle.transform.position = pos + new Vector3(0f, particleYOffset, 0f);
        return spawnedParticle;
    }

    #endregion
}
