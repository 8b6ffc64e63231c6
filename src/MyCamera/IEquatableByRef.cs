/*
 * Declares equality against a value passed by reference instead of by copy.
 */
using System;

namespace MyCamera
{
    public interface IEquatableByRef<T>
    {
        Boolean Equals(ref T other);
    }
}
