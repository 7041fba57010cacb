/*
 * Serializable record of a character's kind and selector state, plus the enums of character kinds
 * and emotion kinds; the constructor sets only the kind, so currentState starts at its default.
 */
using System;
using UnityEngine;

[Serializable] 
public class Character {
    public Type                                         type;
    public CharacterSelectorStates.CharacterStateID     currentState;
    
    public Character(Type type)
    {
        this.type = type;
    }
    
    public enum Type
    {
        /// <summary>
        /// Being the first member, none is the value a Type field holds before anything is assigned
        /// to it.
        /// </summary>
        none,
        spongebob,
        patrick,
        squid,
        sandy,
        krabs,
        puff,
        pearl,
        plankton,
        mother_shell,
        baby_shell,
        police_basic,
        karen_basic,
    }
    
    public enum EmotionType
    {
        none,           
        emoji_speak,     
        emoji_basic,     
        emoji_sad,       
        emoji_happy,     
        emoji_angry,     
        emoji_weak,      
        emoji_serious,   
    }
}
