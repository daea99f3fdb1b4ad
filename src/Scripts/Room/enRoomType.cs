public enum enRoomType { basicEnemyRoom, boss, entrance, outPost, shrine, special }
