/*
 * The mountain kind of Quest; it adds no members to the inherited state.
 */
using System.Xml.Serialization;
using UnityEngine;

namespace com.jalvaria.core.entities.quest
{
    public class MountainQuest : Quest
    {
    }
}
