public delegate void CheckedEventHandler();
