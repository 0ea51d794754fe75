public delegate void HitHandler();
