/*
 * Empty marker attribute placed on serialized model members; it holds no data.
 */
using System;

namespace RALROZA.Model;
public class PreserveAttribute : Attribute
{
    public PreserveAttribute()
    {

    }
}
