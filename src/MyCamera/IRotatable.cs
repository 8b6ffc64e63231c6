/*
 * Lets an object expose a readable and writable rotation value.
 */
using System;

namespace MyCamera
{
    public interface IRotatable
    {
        Single Rotation { get; set; }
    }
}
