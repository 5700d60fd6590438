/*
 * Two game kinds, Text and Music, used to distinguish a game's type.
 */
namespace Bridenex
{
    public enum TypeOfGame { Text, Music}
}
