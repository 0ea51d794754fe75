public delegate void CheckedLevelEventHandler(AccuracyHandler.AccuracyLevels accuracy);
